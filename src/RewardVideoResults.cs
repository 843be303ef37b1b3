/// <summary>
/// Outcomes of a rewarded video; Completed is the only value.
/// </summary>
public enum RewardVideoResults
{
    Completed
}
