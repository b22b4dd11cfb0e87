// Stand-in for the Unity engine's UI module (not Unity's code): the Text that the game writes to.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }
}
