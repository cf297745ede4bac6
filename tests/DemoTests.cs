using System.Reflection;
using System.Windows.Forms;
using Norritia.Flow;
using Xunit;

namespace Tests
{
	public class DemoTests
	{
		[Fact]
		public void EverySampleOfTheTreeOpensWithItsDiagram()
		{
			using (demo.Mainform form = new demo.Mainform())
			{
				form.Show();
				TreeView tree = (TreeView)typeof(demo.Mainform).GetField("treeView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				FieldInfo addflow = typeof(demo.Mainform).GetField("addflow", BindingFlags.NonPublic | BindingFlags.Instance);
				int samples = 0;
				AddFlow previous = null;
				foreach (TreeNode category in tree.Nodes)
				{
					foreach (TreeNode sample in category.Nodes)
					{
						tree.SelectedNode = sample;
						Application.DoEvents();
						AddFlow af = (AddFlow)addflow.GetValue(form);
						Assert.NotSame(previous, af);
						// These three samples start empty: the user or a button fills them.
						Assert.True(af.Items.Count > 0 || sample.Name == "Derive Node" || sample.Name == "Drag & Drop" || sample.Name == "Stress", sample.Name);
						previous = af;
						samples++;
					}
				}
				Assert.Equal(33, samples);
			}
		}
	}
}
