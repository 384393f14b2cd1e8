/// <summary>
/// Global isDrawing flag that persists across scene loads; PaintingsManager sets itself up only
/// when it is true.
/// </summary>
public static class StaticVar
{
    public static bool isDrawing = false;
    public static void SetDrawing(bool drawing) => isDrawing = drawing;
}
