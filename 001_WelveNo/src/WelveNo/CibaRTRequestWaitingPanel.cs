/*
 * Shows a panel while a request is pending and hides it on success. Awake hides it at start. Show
 * registers both callbacks and shows the panel at its local origin.
 */
namespace WelveNo
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 基础等待界面
	/// </summary>
	public class CibaRTRequestWaitingPanel : MonoBehaviour
	{
		protected CibaRTRequest _request;
		protected object _data;

		public void Awake()
		{
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// 请求接收成功后操作
		/// </summary>
		/// <param name="request"></param>
		public virtual void OnRspSucc(CibaRequest request)
		{
			this.gameObject.SetActive(false);
			this._request = null;
			this._data = null;
		}
		/// <summary>
		/// 请求接收失败后操作
		/// </summary>
		/// <param name="request"></param>
		public virtual void OnRspFail(CibaRequest request)
		{
			// Clears the references but leaves the panel visible.
			this._request = null;
			this._data = null;
		}
		/// <summary>
		/// 显示等待界面
		/// </summary>
		/// <param name="request"></param>
		public virtual void Show(CibaRTRequest request, object data = null)
		{
			this._request = request;
			this._request.AddRspSucc(OnRspSucc);
			this._request.AddRspFail(OnRspFail);
			this._data = data;
			//初始化位置
			this.transform.localPosition = Vector3.zero;
			this.gameObject.SetActive(true);
		}

	}
}
