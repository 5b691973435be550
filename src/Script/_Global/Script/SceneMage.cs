/*
 * Base class for per-scene controllers. GameWiz finds them by tag, starts them with InitialScene,
 * asks them to CleanUpScene before the next switch, and calls HideLoadingDone when its fade ends.
 */
using UnityEngine;

public abstract class SceneMage : MonoBehaviour {
    protected GameWiz m_gameWizRef = null;
    protected bool m_initialized = false;
    protected bool m_sceneFadeDone = false;

    public abstract bool InitialScene(GameWiz gameWiz);
    public abstract bool CleanUpScene();

    public virtual void HideLoadingDone()
    {
        m_sceneFadeDone = true;
    }
}
