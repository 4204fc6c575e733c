// Plain stand-in for the waving flag renderer: holds the texture it shows.
using UnityEngine;

public class WavySprite : Component
{
    public Texture2D texture;
    public override string ToString() => texture?.name ?? "";
}
