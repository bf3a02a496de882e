// Stand-in for the SimpleJSON library's base types that src/SimpleJSON/JSONArray.cs derives from:
// JSONNode with the members JSONArray overrides, JSONLazyCreator and JSONBinaryTag. Nothing more.
using System.Collections.Generic;

namespace SimpleJSON
{
    public enum JSONBinaryTag { Array = 1 }

    public class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }
        public virtual JSONNode this[string aKey] { get { return null; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual JSONNode Remove(int aIndex) { return null; }
        public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
        public virtual string ToString(string aPrefix) { return ToString(); }
        public virtual void Serialize(System.IO.BinaryWriter aWriter) { }
    }

    /// <summary>Stands for a missing child of the node it was read from.</summary>
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        public JSONLazyCreator(JSONNode aNode) { m_Node = aNode; }
    }
}
