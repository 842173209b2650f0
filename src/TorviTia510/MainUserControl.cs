namespace TorviTia510
{
    /// <summary>
    /// The panel of the TorviTia510 family: TorviTia500's panel on this family's Functions.
    /// </summary>
    public class MainUserControl : TorviTia500.MainUserControl
    {
        protected override void Lighting(string Path, bool Write, int Value)
        {
            if (Write) Functions.WriteLighting(Path, Value);
            else Functions.ReadLighting(Path);
        }
    }
}
