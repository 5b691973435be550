/*
 * Behavior-tree nodes: tick runs the subclass Update with the shared Blackboard and frame delta,
 * stores the status and returns it to the parent. Composites tick their children in insertion
 * order on every call. Selector stops at the first child that does not fail, and Sequence stops at
 * the first child that does.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 行為樹節點
/// </summary>
public abstract class Behavior
{
    /// <summary>
    /// Holds the status from the latest tick and stays INVALID until the node has been ticked once.
    /// </summary>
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

/// <summary>
/// 复合节点
/// </summary>
public abstract class Composite : Behavior
{
    protected List<Behavior> m_children = new List<Behavior>();
    protected Composite()
        : base()
    {

    }

    /// <summary>
    /// Returns this so that calls can be chained: new Sequence().AddChild(a).AddChild(b) ticks a,
    /// then b.
    /// </summary>
    public Composite AddChild(Behavior behavior)
    {
        m_children.Add(behavior);
        return this;
    }
}

/// <summary>
/// 动作
/// </summary>
public abstract class Action : Behavior
{
    protected Action()
        : base()
    {

    }
}

/// <summary>
/// 选择器
/// </summary>
public class Selector : Composite
{
    public Selector()
        : base()
    {

    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        foreach (var child in m_children)
        {
            var childStatus = child.tick(blackboard, deltaTime);
            // Any status other than FAILURE ends the loop and is passed up. If there are no
            // children, or every child fails, the result is FAILURE.
            if (childStatus != BehaviorEnum.BehaviorStatus.FAILURE)
            {
                return childStatus;
            }
        }
        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}

/// <summary>
/// 序列
/// </summary>
public class Sequence : Composite
{
    public Sequence()
        : base()
    {

    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        foreach (var child in m_children)
        {
            var childStatus = child.tick(blackboard, deltaTime);
            // Only FAILURE stops the sequence, and any other child status moves on to the next
            // child. An empty child list yields SUCCESS.
            if (childStatus == BehaviorEnum.BehaviorStatus.FAILURE)
            {
                return childStatus;
            }
        }
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

/// <summary>
/// 条件
/// </summary>
public abstract class Condition : Behavior
{
    protected Condition()
        : base()
    {

    }
}

/// <summary>
/// 装饰器
/// </summary>
public abstract class Decorator : Behavior
{
    protected Behavior m_child;

    protected Decorator()
        : base()
    {

    }

    /// <summary>
    /// Replaces any earlier child and returns this for chaining.
    /// </summary>
    public Behavior SetChild(Behavior behavior)
    {
        m_child = behavior;
        return this;
    }
}
