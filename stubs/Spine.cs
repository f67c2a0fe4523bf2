// Stand-in for the Spine runtime: a skeleton's draw order of slots and the attachments they show.
// No animation data is loaded; a host or test puts attachments on slots.
using System.Collections.Generic;
namespace Spine
{
public class Attachment
{
    public string Name { get; }
    public Attachment(string name) { Name = name; }
}

// A textured rectangle: offset (X, Y) from its bone, size, scale and rotation in degrees.
public class RegionAttachment : Attachment
{
    public float X, Y, Rotation, Width, Height, ScaleX = 1, ScaleY = 1;
    public RegionAttachment(string name) : base(name) { }
}

public class Slot
{
    public Attachment Attachment { get; set; }
}

public class Skeleton
{
    public List<Slot> DrawOrder { get; } = new List<Slot>();
}
}
