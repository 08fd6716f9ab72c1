/*
 * Runs its tasks one after another from OnUpdate (called every frame): a task starts when the one
 * before has succeeded. When all have succeeded the finish callback runs; the first failure runs
 * the failure callback with that request and stops the list. Clear empties it.
 */
namespace WelveNo
{
	using System;
	using System.Collections.Generic;

	public class CibaRequestTaskList
	{
		private List<CibaRequestTask> _tasks = new List<CibaRequestTask>();
		private int _current;
		private bool _finished;
		private Action _onFinishSucc;
		private Action<CibaRequest> _onFinishFail;

		// 0..1
		public float progress { get { return _tasks.Count == 0 ? 0.0f : (float)_current / _tasks.Count; } }

		public void AddTask(CibaRequestTask task)
		{
			_tasks.Add(task);
		}

		public void SetFinish(Action onSucc, Action<CibaRequest> onFail)
		{
			_onFinishSucc = onSucc;
			_onFinishFail = onFail;
		}

		public void Clear()
		{
			_tasks.Clear();
			_current = 0;
			_finished = false;
			_onFinishSucc = null;
			_onFinishFail = null;
		}

		public void OnUpdate()
		{
			if (_finished || _tasks.Count == 0)
			{
				return;
			}
			while (_current < _tasks.Count)
			{
				CibaRequestTask task = _tasks[_current];
				if (task.rspState == RspState.NoStart)
				{
					task.Start();
					return;
				}
				if (task.rspState == RspState.Waiting)
				{
					return;
				}
				if (task.rspState != RspState.RspSucc)
				{
					_finished = true;
					if (_onFinishFail != null)
					{
						_onFinishFail(task);
					}
					return;
				}
				++_current;
			}
			_finished = true;
			if (_onFinishSucc != null)
			{
				_onFinishSucc();
			}
		}
	}
}
