/// <summary>
/// The ten weapons, in the order of GameManager.indexVukhi and the Resources/Player prefabs.
/// </summary>
public enum TYPEWP
{
    DAO,
    GAY,
    CLAW,
    KATANA,
    KATANA_HACBANG,
    KATANA_PHONGTHAN,
    GUN,
    KATANA_CAYLISONG,
    RIU,
    BUT
}
