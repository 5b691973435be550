/*
 * Node results; INVALID is listed first, so a default BehaviorStatus value is INVALID.
 */
namespace BehaviorEnum
{
    /// <summary>
    /// 節點執行結果
    /// </summary>
    public enum BehaviorStatus
    {
        INVALID,
        SUCCESS,
        FAILURE,
        RUNNING,
    }
}
