// Stand-in for the engine's script runtime (UnityScript and Boo), not the runtime itself: the
// dynamic Array and the ICallable interface that the game's converted scripts use.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public int length { get { return Count; } }
		public object Shift()
		{
			if (Count == 0) return null;
			object o = this[0];
			RemoveAt(0);
			return o;
		}
		public int Push(object o) { Add(o); return Count; }
		public object Pop()
		{
			if (Count == 0) return null;
			object o = this[Count - 1];
			RemoveAt(Count - 1);
			return o;
		}
	}
}

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
}
