using System.Collections.Generic;

namespace Norritia.Flow
{
	/// <summary>
	/// Records the changes of the diagram and undoes and redoes them. The changes made between
	/// BeginAction and EndAction make one step; any other change is a step of its own.
	/// </summary>
	public class TaskManager
	{
		private readonly AddFlow addflow;
		private readonly List<Task> undoList = new List<Task>();
		private readonly List<Task> redoList = new List<Task>();
		private GroupTask group;
		private int depth;
		private bool isPlaying;

		internal TaskManager(AddFlow addflow)
		{
			this.addflow = addflow;
		}

		/// <summary>Gets whether a step can be undone</summary>
		public bool CanUndo
		{
			get { return undoList.Count > 0; }
		}

		/// <summary>Gets whether a step can be redone</summary>
		public bool CanRedo
		{
			get { return redoList.Count > 0; }
		}

		/// <summary>Gets the code of the step that Undo reverses</summary>
		public Action UndoCode
		{
			get { return CanUndo ? undoList[undoList.Count - 1].Code : Action.cmNone; }
		}

		/// <summary>Gets the code of the step that Redo does again</summary>
		public Action RedoCode
		{
			get { return CanRedo ? redoList[redoList.Count - 1].Code : Action.cmNone; }
		}

		/// <summary>True while changes are recorded (not while a step is undone or redone)</summary>
		internal bool IsRecording
		{
			get { return !isPlaying; }
		}

		/// <summary>
		/// Starts a step: every change until the matching EndAction is undone at once.
		/// Nested calls join the outer step, which keeps its code.
		/// </summary>
		public void BeginAction(int code)
		{
			if (depth++ == 0)
				group = new GroupTask((Action)code);
		}

		/// <summary>Ends the step that BeginAction started</summary>
		public void EndAction()
		{
			if (depth == 0 || --depth > 0)
				return;
			GroupTask done = group;
			group = null;
			if (done.Tasks.Count > 0)
				Push(done);
		}

		/// <summary>
		/// Records a task made by the caller before its change, so that Undo and Redo call it.
		/// </summary>
		public void SubmitTask(Task task)
		{
			if (isPlaying)
				return;
			if (group != null)
				group.Tasks.Add(task);
			else
				Push(task);
			addflow.SetChanged();
		}

		/// <summary>Reverses the last step</summary>
		public void Undo()
		{
			if (!CanUndo)
				return;
			Task task = undoList[undoList.Count - 1];
			undoList.RemoveAt(undoList.Count - 1);
			Play(task, true);
			redoList.Add(task);
		}

		/// <summary>Does the last undone step again</summary>
		public void Redo()
		{
			if (!CanRedo)
				return;
			Task task = redoList[redoList.Count - 1];
			redoList.RemoveAt(redoList.Count - 1);
			Play(task, false);
			undoList.Add(task);
		}

		/// <summary>Forgets every step</summary>
		internal void Reset()
		{
			undoList.Clear();
			redoList.Clear();
		}

		private void Push(Task task)
		{
			undoList.Add(task);
			redoList.Clear();
		}

		private void Play(Task task, bool undo)
		{
			isPlaying = true;
			try
			{
				if (undo)
					task.Undo();
				else
					task.Redo();
			}
			finally
			{
				isPlaying = false;
			}
			addflow.SetChanged();
			addflow.Repaint();
		}
	}
}
