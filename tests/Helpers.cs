using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// WebRequest.DefaultWebProxy and the open forms are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A loopback HTTP server answering proxy-form requests (the programs reach it as their proxy):
/// answer gives the body for a URL, or null for a 404. Every requested URL is recorded.
/// </summary>
public sealed class LoopbackServer : IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly Func<string, byte[]> answer;
	public readonly List<string> Requests = new List<string>();

	public LoopbackServer(Func<string, byte[]> answer)
	{
		this.answer = answer;
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		WebRequest.DefaultWebProxy = new WebProxy(ProxyURL);
	}

	public string ProxyURL
	{
		get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string url = reader.ReadLine().Split(' ')[1];
				while (reader.ReadLine() != "") { }
				lock (Requests) Requests.Add(url);
				byte[] body = answer(url);
				string status = body == null ? "404 Not Found" : "200 OK";
				body = body ?? new byte[0];
				byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(header, 0, header.Length);
				stream.Write(body, 0, body.Length);
			}
		}
	}

	public void Dispose()
	{
		listener.Stop();
		WebRequest.DefaultWebProxy = null;
	}

	/// <summary>A result page: the hit count text, then one dyn.img(...) per entry.</summary>
	public static byte[] Page(string count, params string[] entries)
	{
		return Encoding.UTF8.GetBytes("<html>検索結果 約 " + count + " 件<script>" + string.Concat(entries.Select(e => "dyn.img(" + e + ");")) + "</script></html>");
	}

	/// <summary>An entry as the Loader reads it: page, thumbnail id, image URL, title, size text.</summary>
	public static string Entry(string page, string id, string image, string title, string size)
	{
		return string.Join(",", new[] { page, "", id, image, "", "", title, "", "", size }.Select(f => "\"" + f + "\""));
	}

	public static byte[] Png(int width, int height)
	{
		using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
		using (MemoryStream stream = new MemoryStream())
		{
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			return stream.ToArray();
		}
	}
}

/// <summary>Drives the program's forms as a person would.</summary>
public static class Ui
{
	public static T Get<T>(object owner, string field)
	{
		return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
	}

	/// <summary>Clicks the button or radio button of that name.</summary>
	public static void Click(Control form, string name)
	{
		Control control = form.Controls.Find(name, true)[0];
		RadioButton radio = control as RadioButton;
		if (radio != null)
			radio.PerformClick();
		else
			((Button)control).PerformClick();
	}

	/// <summary>Answers Mono's save file dialog with a path.</summary>
	public static void SaveAs(Form dialog, string path)
	{
		dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
		dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
	}

	/// <summary>
	/// Runs action, answering each modal dialog it opens, in order, with the next of answers;
	/// a dialog beyond them is closed and fails the test.
	/// </summary>
	public static void Answer(Action action, params Action<Form>[] answers)
	{
		Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
		HashSet<Form> answered = new HashSet<Form>();
		string unexpected = null;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			// A common dialog's form is shown again by each ShowDialog.
			answered.RemoveWhere(f => !f.Visible);
			Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
			if (dialog != null)
			{
				answered.Add(dialog);
				Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : d => { unexpected = d.Text; d.Close(); };
				// Answered from the message loop, not the tick, so that a dialog the answer opens
				// is answered too.
				dialog.BeginInvoke(new Action(() => answer(dialog)));
			}
		};
		timer.Start();
		try { action(); }
		finally { timer.Dispose(); }
		Assert.Null(unexpected);
		Assert.Empty(queue);
	}
}
