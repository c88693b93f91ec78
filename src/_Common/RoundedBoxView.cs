namespace LanvaNix._Common
{
    /// <summary>A box with rounded corners, a border and content.</summary>
    public class RoundedBoxView : Frame
    {
        public RoundedBoxView()
        {
            HasShadow = false;
        }
    }
}
