namespace Code.Infrastructure.SceneLoader
{
    /// <summary>
    /// Scenes by name; the location scenes keep the values of LocationIDs.
    /// </summary>
    public enum SceneId
    {
        Testing,
        TestMiniOffice = 1,
        TestOffice = 2,
        FirstTestingSegment,
        SecondTestingSegment
    }
}
