using UnityEngine;
public class RoundScreen : MonoBehaviour
{
	public virtual void Update()
	{
	}
}
