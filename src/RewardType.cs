/// <summary>
/// Kinds of reward a rewarded video can grant; Cash is the only one.
/// </summary>
public enum RewardType
{
    Cash
}
