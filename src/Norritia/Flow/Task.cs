using System.Collections.Generic;
using System.Reflection;
using System.Drawing;

namespace Norritia.Flow
{
	/// <summary>
	/// An undoable change. Derived classes capture the state before the change in their
	/// constructor, set Code, and override Undo and Redo.
	/// </summary>
	public class Task
	{
		/// <summary>Creates a task</summary>
		protected Task()
		{
		}

		/// <summary>Gets the code of the action</summary>
		public Action Code { get; protected set; }

		/// <summary>Reverses the change</summary>
		public virtual void Undo()
		{
		}

		/// <summary>Does the change again after an undo</summary>
		public virtual void Redo()
		{
		}
	}

	/// <summary>Several tasks undone and redone as one step</summary>
	internal class GroupTask : Task
	{
		internal readonly List<Task> Tasks = new List<Task>();

		internal GroupTask(Action code)
		{
			Code = code;
		}

		public override void Undo()
		{
			for (int i = Tasks.Count - 1; i >= 0; i--)
				Tasks[i].Undo();
		}

		public override void Redo()
		{
			foreach (Task task in Tasks)
				task.Redo();
		}
	}

	/// <summary>The change of one property of an item</summary>
	internal class PropertyTask : Task
	{
		private readonly Item item;
		private readonly PropertyInfo property;
		private readonly object oldValue;
		private readonly object newValue;

		internal PropertyTask(Action code, Item item, string name, object oldValue, object newValue)
		{
			Code = code;
			this.item = item;
			this.property = item.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public override void Undo()
		{
			property.SetValue(item, oldValue, null);
		}

		public override void Redo()
		{
			property.SetValue(item, newValue, null);
		}
	}

	/// <summary>The change of a link's points</summary>
	internal class PointsTask : Task
	{
		private readonly Link link;
		private readonly PointF[] oldPoints;
		private readonly PointF[] newPoints;

		internal PointsTask(Link link, PointF[] oldPoints, PointF[] newPoints)
		{
			Code = Action.cmStretchLink;
			this.link = link;
			this.oldPoints = oldPoints;
			this.newPoints = newPoints;
		}

		public override void Undo()
		{
			link.RestorePoints(oldPoints);
		}

		public override void Redo()
		{
			link.RestorePoints(newPoints);
		}
	}

	/// <summary>The addition (or, reversed, the removal) of an item</summary>
	internal class AddTask : Task
	{
		private readonly AddFlow addflow;
		private readonly Item item;
		private readonly int index;
		private readonly bool removal;

		internal AddTask(Action code, AddFlow addflow, Item item, int index, bool removal)
		{
			Code = code;
			this.addflow = addflow;
			this.item = item;
			this.index = index;
			this.removal = removal;
		}

		public override void Undo()
		{
			if (removal)
				addflow.InsertItem(item, index);
			else
				addflow.RemoveItem(item);
		}

		public override void Redo()
		{
			if (removal)
				addflow.RemoveItem(item);
			else
				addflow.InsertItem(item, index);
		}
	}
}
