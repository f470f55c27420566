using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MP3FileDB.Tests
{
	/// <summary>
	/// Reaches the form's private controls and handlers, as its designer wiring and events do.
	/// </summary>
	public static class FormDriver
	{
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		public static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, Any).GetValue(owner);
		}

		/// <summary>
		/// Opens the main window, as Main does, with the working directory where its Images are.
		/// </summary>
		public static MP3FileDBForm Open()
		{
			var form = new MP3FileDBForm();
			form.Show();
			return form;
		}

		/// <summary>
		/// Adds a node for the path under My Computer, with the node-type code the form gives it
		/// (3 folder, 4 MP3 file, 5 catalogue), and selects it as a click in the tree does.
		/// </summary>
		public static TreeNode Select(MP3FileDBForm form, string path, int imageIndex)
		{
			TreeView tree = Get<TreeView>(form, "folderTree");
			var node = new TreeNode(path) { Tag = path, ImageIndex = imageIndex, SelectedImageIndex = imageIndex };
			tree.Nodes[0].Nodes.Add(node);
			tree.SelectedNode = node;
			Application.DoEvents();
			return node;
		}

		/// <summary>Selects the child node that the form listed for the named file.</summary>
		public static TreeNode SelectChild(MP3FileDBForm form, TreeNode parent, string name)
		{
			TreeNode node = parent.Nodes[Array.IndexOf(Children(parent), name)];
			node.TreeView.SelectedNode = node;
			Application.DoEvents();
			return node;
		}

		/// <summary>
		/// Clicks a toolbar button: the left button goes down and up over it, as the mouse does,
		/// and toolBar1 raises ButtonClick.
		/// </summary>
		public static void Press(MP3FileDBForm form, string button)
		{
			ToolBar toolBar = Get<ToolBar>(form, "toolBar1");
			System.Drawing.Rectangle bounds = Get<ToolBarButton>(form, button).Rectangle;
			IntPtr at = (IntPtr)(((bounds.Top + bounds.Height / 2) << 16) | (bounds.Left + bounds.Width / 2));
			MethodInfo wndProc = typeof(ToolBar).GetMethod("WndProc", Any);
			foreach (int message in new[] { 0x201, 0x202 })
				wndProc.Invoke(toolBar, new object[] { Message.Create(toolBar.Handle, message, (IntPtr)(message == 0x201 ? 1 : 0), at) });
			Application.DoEvents();
		}

		/// <summary>The children's texts.</summary>
		public static string[] Children(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		public static string Status(MP3FileDBForm form)
		{
			return Get<Label>(form, "lblMessage").Text;
		}

		public static object Call(object owner, string name, params object[] args)
		{
			MethodInfo method = owner.GetType().GetMethods(Any)
				.First(m => m.Name == name && m.GetParameters().Length == args.Length);
			try
			{
				return method.Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}
