// Plain stand-in for the device's share sheet: prints what it would share.
using System;

public class NativeShare
{
    public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText) =>
        Console.WriteLine("Shares \"" + body + "\" with " + filePath + " (" + mimeType + ")");
}
