// Stand-in for the phone's share sheet: prints what would be shared and keeps the last pair.
using System;

public static class SocialNetworks
{
    public static string lastTitle, lastUrl;

    public static void ShareURL(string title, string url)
    {
        lastTitle = title;
        lastUrl = url;
        Console.WriteLine($"[share] {title} {url}");
    }
}
