/// <summary>
/// Sets a floating label's text and gradient color, optionally enlarges it 1.5x, then fades it to
/// zero alpha over one second while its animation plays.
/// </summary>
public class HitNum : UnityEngine.MonoBehaviour {

	public UILabel m_numText;

	public void Go(string numText, UnityEngine.Color color, bool doubleScale) {
		if (doubleScale) {
			this.transform.localScale = new UnityEngine.Vector3(1.5f, 1.5f, 1.0f);
		}
		m_numText.text = numText;
		m_numText.gradientTop = color;
		TweenAlpha.Begin(m_numText.gameObject, 1.0f, 0.0f);
		gameObject.animation.Play();
	}
}
