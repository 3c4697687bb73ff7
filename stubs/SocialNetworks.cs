// Stands in for the share plugin: the phone's share sheet can't be had here, so it prints what
// would be shared.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url)
    {
        Console.WriteLine("share \"" + title + "\" " + url);
    }
}
