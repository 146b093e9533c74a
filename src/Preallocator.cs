/// <summary>
/// Requests and touches a block of memory once at start-up, outside the editor.
/// </summary>

using UnityEngine;

public class Preallocator : MonoBehaviour
{
	private class HeapBlock : System.IDisposable
	{
		public byte[] bytes = new byte[500000];
		
		public void Dispose ()
		{
		}
	}

	/// <summary>
	/// Outside the editor, fills the 500,000-byte block once per instance, then drops it.
	/// </summary>
	private Preallocator ()
	{
		if (!Application.isEditor) {
			using (HeapBlock heapBlock = new HeapBlock ()) {
				// Write to every byte so the memory is actually committed.
				for (int i = 0; i < heapBlock.bytes.Length; ++i) {
					heapBlock.bytes [i] = 255;
				}
			}
		}
	}

	void Start ()
	{
	}

}
