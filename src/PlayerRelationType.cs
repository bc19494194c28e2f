/// <summary>
/// How the two guests on one scene item are related; the device clips pick the couple version
/// for lovers and married couples. 1 and 2 are also the confession and show-love effects.
/// </summary>
public enum PlayerRelationType : byte
{
    RelationNone = 0,
    RelationLover = 1,
    RelationWifeHusband = 2,
}
