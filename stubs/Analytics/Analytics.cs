// Stand-in for the Google analytics plug-in: prints each event hit; nothing is sent.
using System;

namespace SA.Analytics.Google
{
	public class Manager
	{
		public static readonly Manager Client = new Manager();
		public void SendEventHit(string category, string action, string label, int value, bool nonInteraction)
		{
			Console.Out.WriteLine("analytics event " + category + " " + action + " " + label + " " + value);
		}
	}
}
