// Stand-in for SimpleJSON (Bunny83): the JSONNode type only (src only imports the namespace).
namespace SimpleJSON
{
    public class JSONNode { }
}
