/// <summary>
/// Adds no members, so it behaves exactly as FinishEnter does.
/// </summary>
public class FinishEnterlev32 : FinishEnter {
}
