/*
 * Base of a view component that receives facade messages through OnMessage.
 */
namespace CibaFramework
{
	using UnityEngine;

	public class CibaView : MonoBehaviour
	{
		public virtual void OnMessage(ICibaMessage message)
		{
		}
	}
}
