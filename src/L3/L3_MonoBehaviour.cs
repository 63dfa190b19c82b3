/*
 * Runs named, timed tasks from Update: each name keeps a first-in, first-out list and only its
 * head advances each frame, so tasks under one name run one after another while different names
 * run side by side. A task waits out its delay, fires onStart once, and feeds eased values to
 * onUpdate until its time has passed. It is then removed before Finish sends the end value and the
 * callbacks. Because callbacks may add or clear tasks or destroy the object, the code rechecks
 * removed and this == null after them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タスク（アニメーション・ウエイト）を Update で進める MonoBehaviour
/// 同じ名前のタスクは順番に、違う名前のタスクは同時に進む
/// </summary>
public class L3_MonoBehaviour : MonoBehaviour
{
	class Task
	{
		public float time;
		public float delay;
		public float from;
		public float to;
		public Func<float, float, float, float, float> easing;
		public Action onStart;
		public Action onEndPoint;
		public Action<float> onUpdate;
		public Action onComplete;
		/// <summary>
		/// elapsed counts only while the task is a head and includes the delay; removed lets Update
		/// skip heads dropped by TaskAllClear or by a callback.
		/// </summary>
		public float elapsed;
		public bool started;
		public bool removed;
	}

	// 名前ごとのタスクの列
	Dictionary<string, List<Task>> taskQueues;

	/// <summary>
	/// アニメーションタスクを追加
	/// delay 秒後に onStart、time 秒の間 onUpdate(easing(経過, from, to - from, time))、最後は to で onUpdate して onEndPoint、onComplete
	/// </summary>
	public void AddAnimationTask(string name, float time, float delay, float loopStart, float loopInterval, float from, float to,
		Func<float, float, float, float, float> easing, Action onStart, Action onEndPoint, Action<float> onUpdate, Action onComplete)
	{
		AddTask(name, new Task
		{
			time = time, delay = delay, from = from, to = to, easing = easing,
			onStart = onStart, onEndPoint = onEndPoint, onUpdate = onUpdate, onComplete = onComplete
		});
	}

	/// <summary>
	/// ウエイトタスクを追加（time 秒後に onComplete）
	/// </summary>
	public void AddWaitTask(string name, float time, Action onStart, Action onComplete)
	{
		// With no onUpdate, StepTask and Finish never touch the missing easing; the task simply
		// ends once elapsed reaches time.
		AddTask(name, new Task { time = time, onStart = onStart, onComplete = onComplete });
	}

	/// <summary>
	/// 全てのタスクを破棄
	/// </summary>
	public void TaskAllClear()
	{
		if (taskQueues == null) return;
		foreach (List<Task> queue in taskQueues.Values)
		{
			foreach (Task task in queue) task.removed = true;
		}
		taskQueues.Clear();
	}

	void AddTask(string name, Task task)
	{
		if (taskQueues == null) taskQueues = new Dictionary<string, List<Task>>();
		List<Task> queue;
		if (!taskQueues.TryGetValue(name, out queue))
		{
			queue = new List<Task>();
			taskQueues[name] = queue;
		}
		queue.Add(task);
	}

	protected void Update()
	{
		if (taskQueues == null || taskQueues.Count == 0) return;

		// コールバック中にタスクが増減しても良いように、各列の先頭を先に取り出しておく
		var heads = new List<KeyValuePair<string, Task>>();
		foreach (KeyValuePair<string, List<Task>> pair in taskQueues)
		{
			heads.Add(new KeyValuePair<string, Task>(pair.Key, pair.Value[0]));
		}

		float deltaTime = Time.deltaTime;
		foreach (KeyValuePair<string, Task> head in heads)
		{
			// 破棄された・クリアされた場合は終了
			if (this == null || head.Value.removed) continue;
			if (StepTask(head.Value, deltaTime))
			{
				RemoveTask(head.Key, head.Value);
				Finish(head.Value);
			}
		}
	}

	// 1フレーム進める。終わったら true
	bool StepTask(Task task, float deltaTime)
	{
		task.elapsed += deltaTime;
		if (task.elapsed < task.delay) return false;

		if (!task.started)
		{
			task.started = true;
			if (task.onStart != null) task.onStart();
			if (this == null || task.removed) return false;
		}

		// For example, with delay 0.5, time 1 and frames of 0.4 s: at 0.4 it waits, at 0.8 it
		// starts with t 0.3, at 1.2 t is 0.7, and at 1.6 t is 1.1, so it ends.
		float t = task.elapsed - task.delay;
		if (t < task.time)
		{
			if (task.onUpdate != null) task.onUpdate(task.easing(t, task.from, task.to - task.from, task.time));
			return false;
		}
		return true;
	}

	void RemoveTask(string name, Task task)
	{
		task.removed = true;
		List<Task> queue;
		if (taskQueues == null || !taskQueues.TryGetValue(name, out queue)) return;
		queue.Remove(task);
		if (queue.Count == 0) taskQueues.Remove(name);
	}

	// 終点の値で更新して onEndPoint、onComplete
	void Finish(Task task)
	{
		if (task.onUpdate != null)
		{
			float c = task.to - task.from;
			// For example, Linear from 2 to 5 gives 5 and snaps to it; QuinticJump gives from, far
			// from to, and keeps that value.
			float end = task.easing(task.time, task.from, c, task.time);
			// 行って戻るイージング（QuinticJump）以外は、ぴったり to で終える
			if (Math.Abs(end - task.to) <= Math.Abs(c) * 0.0001f + 0.000001f) end = task.to;
			task.onUpdate(end);
			if (this == null) return;
		}
		if (task.onEndPoint != null)
		{
			task.onEndPoint();
			if (this == null) return;
		}
		if (task.onComplete != null) task.onComplete();
	}
}
