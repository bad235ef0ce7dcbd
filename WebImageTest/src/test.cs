/*
 * Console driver that routes all web requests through a configured proxy and prints any unhandled
 * exception. It then searches for up to 100 images from offset 0 and prints the hit count and each
 * image URI after a three-digit index.
 */
using System;
using WebImageLib;
using System.Net;

using System.Web;

namespace WebImageLib
{
	public class test
	{
		public static void Main(string[] args)
		{
			// Every WebRequest in this process, including the loader's, goes through the proxy that
			// the ProxyURL setting of WebImageTest.exe.config names.
			WebProxy myProxy = new WebProxy(System.Configuration.ConfigurationManager.AppSettings["ProxyURL"],true,null,new NetworkCredential("proxy-user", "PASSWORD"));
			WebRequest.DefaultWebProxy = myProxy;
			
			AppDomain current = AppDomain.CurrentDomain;
			// Failures rethrown by _getpage are not caught here, so they reach this handler.
			current.UnhandledException += new UnhandledExceptionEventHandler(OnException);

			Loader loader = new Loader();
			int count;
			WebImage[] images = loader.GetImages("へもへもへ",100,0,out count);
			Console.WriteLine("result:"+count);
			for(int i=0;i<images.Length;i++)
			{
				Console.WriteLine(i.ToString("000")+images[i].ImageURI);
			}
		}

		public static void OnException(Object sender,UnhandledExceptionEventArgs args)
		{
			Exception e = (Exception)args.ExceptionObject;
			int i = 1;
			// Walks the InnerException chain, numbering from 1, so both the rewrapped WebException
			// and its cause are printed.
			do
			{
				string message = "------------------------------\nException Stack "+i+"\n  Source :"+e.Source+"\n  Stack  :\n"+e.StackTrace+"\n  Message:"+e.Message;
				Console.WriteLine(message);
				e = e.InnerException;
				i++;
			}while(e != null);
		}
	}
}
