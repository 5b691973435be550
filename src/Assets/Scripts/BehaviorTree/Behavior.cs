/// <summary>
/// 行為樹節點
/// </summary>
public abstract class Behavior
{
    protected BehaviorEnum.BehaviorStatus m_status = BehaviorEnum.BehaviorStatus.INVALID;

    protected Behavior()
    {

    }

    protected abstract BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime);

    public BehaviorEnum.BehaviorStatus tick(Blackboard blackboard, float deltaTime)
    {
        m_status = Update(blackboard, deltaTime);
        return m_status;
    }
}
