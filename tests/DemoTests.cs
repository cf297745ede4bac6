/*
 * UI tests that drive the demo's Mainform the way a user would, reaching its private controls and
 * handlers by reflection. Each test selects a sample in the tree, lets pending messages run, then
 * checks the AddFlow control's items and its undo state. Dialogs runs code that may open modal
 * windows and closes or answers each one from a timer, so a test never blocks on a message box;
 * the print-range test uses it too. Field reads a private instance field by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norritia.Flow;
using Xunit;

namespace Tests
{
	public class DemoTests
	{
		/// <summary>
		/// Runs the action and hands each modal form that it opens to answer, or closes it; returns
		/// the type names of those forms in order
		/// </summary>
		internal static List<string> Dialogs(System.Action action, System.Action<Form> answer = null)
		{
			// This is the Windows Forms timer, so Tick runs on the UI thread. A modal dialog's own
			// message loop keeps pumping it while action waits in ShowDialog.
			List<string> seen = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// The snapshot is taken before any form is closed, because closing one changes
					// OpenForms during enumeration.
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						seen.Add(dialog.GetType().Name);
						if (answer != null)
							answer(dialog);
						else
							dialog.Close();
					}
				};
				timer.Start();
				// action runs synchronously, and the timer is disposed when the using block ends,
				// so a dialog that opens after action returns is not seen.
				action();
			}
			return seen;
		}

		private static object Field(object owner, string name)
		{
			// A misspelt name makes GetField return null, and GetValue then throws.
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>Opens a sample by its key in the tree of the main window, as the user does</summary>
		[Theory]
		[InlineData("State diagram", 5, 12, 0)]
		[InlineData("Flowchart", 8, 8, 1)]
		[InlineData("Workflow", 18, 24, 0)]
		[InlineData("Genealogy", 13, 12, 0)]
		[InlineData("Social network", 11, 19, 0)]
		[InlineData("Network", 9, 8, 0)]
		[InlineData("Cause/Effect", 35, 22, 0)]
		[InlineData("Our first program", 3, 3, 1)]
		[InlineData("Node and Link properties", 3, 3, 1)]
		[InlineData("Default properties", 3, 3, 1)]
		[InlineData("Stretching links", 8, 4, 0)]
		[InlineData("Node text", 16, 0, 0)]
		[InlineData("Node image", 13, 0, 4)]
		[InlineData("Node shapes", 50, 0, 2)]
		[InlineData("Node custom shape", 5, 5, 0)]
		[InlineData("Node pins", 4, 6, 0)]
		[InlineData("Link arrows", 30, 15, 15)]
		[InlineData("Link line styles", 18, 9, 0)]
		[InlineData("OwnerDraw", 5, 5, 0)]
		[InlineData("Captions", 4, 1, 9)]
		[InlineData("Graph navigation", 15, 19, 0)]
		[InlineData("Derive Node", 0, 0, 0)]
		[InlineData("PropertyBag", 4, 4, 0)]
		[InlineData("Drag & Drop", 0, 0, 0)]
		[InlineData("Graph algorithms", 15, 18, 0)]
		[InlineData("Route link", 7, 3, 0)]
		[InlineData("Rigid links", 6, 6, 2)]
		[InlineData("Stress", 0, 0, 0)]
		[InlineData("Hierarchic", 17, 23, 0)]
		[InlineData("Force directed", 19, 18, 0)]
		[InlineData("Orthogonal", 32, 49, 0)]
		[InlineData("Tree", 25, 24, 0)]
		[InlineData("Series Parallel", 11, 14, 0)]
		public void EachSampleOpensWithItsDiagram(string sample, int nodes, int links, int captions)
		{
			// Each case gives a tree key and the node, link and caption counts the loaded diagram
			// must have. CanUndo must be false, so loading a sample leaves nothing to undo.
			using (demo.Mainform form = new demo.Mainform())
			{
				form.Show();
				TreeView tree = (TreeView)typeof(demo.Mainform).GetField("treeView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				// The search covers every level, and Single requires exactly one match for the
				// key.
				tree.SelectedNode = tree.Nodes.Find(sample, true).Single();
				Application.DoEvents();
				AddFlow af = (AddFlow)typeof(demo.Mainform).GetField("addflow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.True(af.Visible);
				Assert.Equal(nodes, af.Items.OfType<Node>().Count());
				Assert.Equal(links, af.Items.OfType<Link>().Count());
				Assert.Equal(captions, af.Items.OfType<Caption>().Count());
				Assert.False(af.TaskManager.CanUndo);
			}
		}

		/// <summary>A layout button given an empty box says so in a message and leaves the diagram as it was</summary>
		[Theory]
		[InlineData("Hierarchic")]
		[InlineData("Force directed")]
		[InlineData("Tree")]
		[InlineData("Series Parallel")]
		public void LayoutButtonsReportAnEmptyBox(string sample)
		{
			using (demo.Mainform form = new demo.Mainform())
			{
				form.Show();
				TreeView tree = (TreeView)Field(form, "treeView1");
				tree.SelectedNode = tree.Nodes.Find(sample, true).Single();
				Application.DoEvents();
				// The sample's option panel is the first control of the split container's left
				// panel, and its private text box and button fields are read from that panel.
				Control panel = ((SplitContainer)Field(form, "splitContainer1")).Panel1.Controls[0];
				((TextBox)Field(panel, "textBoxXMargin")).Text = "";
				// PerformClick is passed as the action. Exactly one message box must appear, and
				// Dialogs closes it without an answer.
				Assert.Equal(new[] { "MessageBoxForm" }, Dialogs(((Button)Field(panel, "buttonLayout")).PerformClick));
				Assert.False(((AddFlow)Field(form, "addflow")).TaskManager.CanUndo);
			}
		}

		/// <summary>File > Open first offers to save an edited diagram; Cancel keeps it</summary>
		[Fact]
		public void OpenAsksBeforeAnEditedDiagramIsReplaced()
		{
			using (demo.Mainform form = new demo.Mainform())
			{
				form.Show();
				TreeView tree = (TreeView)Field(form, "treeView1");
				tree.SelectedNode = tree.Nodes.Find("Our first program", true).Single();
				Application.DoEvents();
				AddFlow af = (AddFlow)Field(form, "addflow");
				af.Items.OfType<Node>().First().IsSelected = true;
				// Deleting the selected node marks the diagram as edited, so the open command has
				// to ask first.
				typeof(demo.Mainform).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new Message(), Keys.Delete });
				MethodInfo open = typeof(demo.Mainform).GetMethod("MenuItemFileOpen_Click", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.Equal(new[] { "MessageBoxForm" }, Dialogs(() => open.Invoke(form, new object[] { null, null })));
				// The sample has three nodes, so two means the edited diagram was kept after the
				// box closed.
				Assert.Equal(2, af.Items.OfType<Node>().Count());
			}
		}

		/// <summary>Del and Ctrl+Z act on the diagram as it is, whatever the Edit menu showed when it last opened</summary>
		[Fact]
		public void EditKeysActWithoutTheMenuOpened()
		{
			using (demo.Mainform form = new demo.Mainform())
			{
				form.Show();
				TreeView tree = (TreeView)typeof(demo.Mainform).GetField("treeView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				tree.SelectedNode = tree.Nodes.Find("Our first program", true).Single();
				Application.DoEvents();
				AddFlow af = (AddFlow)typeof(demo.Mainform).GetField("addflow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				// The Edit menu is built while nothing is selected, so any enabled state it caches
				// would refuse Delete.
				typeof(demo.Mainform).GetMethod("MenuItemEdit_Popup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
				af.Items.OfType<Node>().First().IsSelected = true;
				MethodInfo processCmdKey = typeof(demo.Mainform).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
				// ProcessCmdKey returns true when it handled the key.
				Assert.True((bool)processCmdKey.Invoke(form, new object[] { new Message(), Keys.Delete }));
				Assert.Equal(2, af.Items.OfType<Node>().Count());
				Assert.True((bool)processCmdKey.Invoke(form, new object[] { new Message(), Keys.Control | Keys.Z }));
				// Ctrl+Z brings back the deleted node: 2 + 1 = 3.
				Assert.Equal(3, af.Items.OfType<Node>().Count());
			}
		}
	}
}
