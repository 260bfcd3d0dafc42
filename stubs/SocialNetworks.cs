// Stands in for the phone's share sheet: prints what it was asked to share.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string text, string url) => Console.WriteLine($"share: {text} {url}");
}
