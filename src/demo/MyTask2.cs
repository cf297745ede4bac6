/*
 * Records a node's Author and Comment as an undoable task; each Undo or Redo swaps the stored
 * values with the node's current ones, so calls alternate between two states.
 */
using System;
using System.Xml.XPath;

using Norritia.Flow;

namespace demo
{
	internal class MyTask2 : Task
	{
		private const Norritia.Flow.Action ModifyItemCode = (Norritia.Flow.Action)1001;

		private MyTask2	()
		:
			base()
		{
		}

		internal MyTask2(Node node)
		{
			this.Code = ModifyItemCode;
			this.m_node = node;
			this.m_oldAuthor = (string) m_node.Properties["Author"].Value;
			this.m_oldComment = (string) m_node.Properties["Comment"].Value;
		}

		public override void Redo()
		{
			// The last Undo stored the values it replaced, so the same swap restores them.
			Undo();
		}

		public override void Undo()
		{
			string setAuthor = (string) m_node.Properties["Author"].Value;
			string setComment = (string) m_node.Properties["Comment"].Value;

			m_node.Properties["Author"].Value = m_oldAuthor;
			m_node.Properties["Comment"].Value = m_oldComment;

			m_oldAuthor = setAuthor;
			m_oldComment = setComment;
		}

		private Node m_node;
		private string m_oldAuthor;
		private string m_oldComment;
	}
}
