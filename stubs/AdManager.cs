// Stand-in for the ad service: it shows no ad, and only names it on the console.
using System;

public class AdManager
{
	public static readonly AdManager Instance = new AdManager();

	public void ShowVideoSkippableOrFull()
	{
		Console.WriteLine("ad: video");
	}
}
