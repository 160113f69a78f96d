// Stand-in for the Android native plug-in's event object (UnionAssets.FLE): what a
// DataEventHandlerFunction receives, the event name and its data.
namespace UnionAssets.FLE
{
    public class CEvent
    {
        public CEvent(string name, object data)
        {
            this.name = name;
            this.data = data;
        }

        public string name { get; private set; }

        public object data { get; private set; }
    }
}
