// Stand-in for Unity's UnityEngine.AsyncOperation and its AssetBundleCreateRequest subclass: an
// operation that finishes on a later frame. UnityPlayerLoop polls pending operations at the start of
// each frame; completed is raised on the loop thread.
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		bool m_isDone;
		internal float m_progress;
		Action<AsyncOperation> m_completed;

		internal AsyncOperation()
		{
		}

		public bool isDone
		{
			get { return m_isDone || IsFinished(); }
		}

		public float progress
		{
			get { return m_isDone ? 1f : m_progress; }
		}

		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }

		/// <summary>Raised when the operation completes; a handler added afterwards runs at once.</summary>
		public event Action<AsyncOperation> completed
		{
			add
			{
				if (m_isDone)
					value(this);
				else
					m_completed += value;
			}
			remove { m_completed -= value; }
		}

		/// <summary>Work that finishes by itself (e.g. a web request) reports it here.</summary>
		internal virtual bool IsFinished()
		{
			return false;
		}

		/// <summary>Called by the loop each frame until the operation is done.</summary>
		internal virtual void Poll()
		{
			if (IsFinished())
				Complete();
		}

		internal bool completedFlag
		{
			get { return m_isDone; }
		}

		internal void Complete()
		{
			if (m_isDone)
				return;
			m_isDone = true;
			m_progress = 1f;
			Action<AsyncOperation> handlers = m_completed;
			m_completed = null;
			if (handlers != null)
			{
				try
				{
					handlers(this);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}

	/// <summary>The bundle is read when the request is made and handed over on the next frame.</summary>
	public class AssetBundleCreateRequest : AsyncOperation
	{
		readonly AssetBundle m_bundle;

		internal AssetBundleCreateRequest(AssetBundle bundle)
		{
			m_bundle = bundle;
			UnityPlayerLoop.AddAsync(this);
		}

		public AssetBundle assetBundle
		{
			get { return m_bundle; }
		}

		internal override void Poll()
		{
			Complete();
		}
	}
}
