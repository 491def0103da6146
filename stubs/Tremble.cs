// Stand-in for TinyGoose.Tremble's entity attribute (its map importer is an editor tool).
namespace TinyGoose.Tremble
{
    public class PrefabEntityAttribute : Attribute { }
}
