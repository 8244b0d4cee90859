// Stand-in for the phone's services: ads, in-app billing, Play Games sign-in, Facebook and the store
// page. They are not rebuilt. Only ExternalInterfaceHandler calls this: each request is recorded,
// printed with its answer, and answered as for an unpaid, signed-out player who watched no video,
// that is no.
using System;
using System.Collections.Generic;

public static class PhoneServices
{
	/// <summary>Every request, as "service item", in order.</summary>
	public static readonly List<string> Requests = new List<string> ();

	static bool answer;

	public static bool Request (string service, string item)
	{
		Requests.Add (service + " " + item);
		Console.WriteLine ("services: " + service + " " + item + " -> " + (answer ? "yes" : "no"));
		return answer;
	}

	/// <summary>For a test's own call only: makes the services answer yes (or no again).</summary>
	public static void AnswerForTest (bool yes)
	{
		answer = yes;
	}
}
