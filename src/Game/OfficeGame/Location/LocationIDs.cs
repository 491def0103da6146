namespace Code.Game.OfficeGame.Location
{
    /// <summary>
    /// Values are fixed because they are cast to SceneId when the location scene is loaded.
    /// </summary>
    public enum LocationIDs
    {
        TestMiniOffice = 1, 
        TestOffice = 2 
    }
}
