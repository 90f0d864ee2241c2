/*
 * Shared netDxf defaults: the output version, a dimension style, a text style and a post-step for
 * documents. Each style property builds a new object on every read and passes it to the matching
 * optional OnDefalut hook so callers can adjust it.
 */
using netDxf;

public class DxfConfig
{
    public static netDxf.Header.DxfVersion version = netDxf.Header.DxfVersion.AutoCad2010;

    public static netDxf.Tables.DimensionStyle DefaultDimensionStyle
    {
        get
        {
            netDxf.Tables.DimensionStyle evn = new netDxf.Tables.DimensionStyle("Standard");

            evn.TextHeight = 0.07;
            evn.TextVerticalPlacement = netDxf.Tables.DimensionStyleTextVerticalPlacement.Above;
            evn.FitDimLineForce = true;
            evn.TextOffset = 0.02;
            evn.ArrowSize = 0.1;
            evn.ExtLineFixed = true;
            evn.ExtLineExtend = 0.1;
            evn.ExtLineFixedLength = 0.1;
            evn.ExtLineOffset = 0;
            // The hook runs after the fixed values are set, so whatever it assigns overrides them.
            if (OnDefalutDimensionStyle != null)
            {
                OnDefalutDimensionStyle(evn);
            }

            return evn;
        }
    }

    public static netDxf.Tables.TextStyle DefaultTextStyle
    {
        get
        {
            netDxf.Tables.TextStyle FangzhengText = new netDxf.Tables.TextStyle("Standard", "宋体.ttf");

            if (OnDefalutTextStyle != null)
            {
                OnDefalutTextStyle(FangzhengText);
            }

            return FangzhengText;
        }
    }

    public static System.Action<netDxf.Tables.DimensionStyle> OnDefalutDimensionStyle = null;
    public static System.Action<netDxf.Tables.TextStyle> OnDefalutTextStyle = null;

    /// <summary>
    /// Only layers named exactly "标注" are recolored; all other layers keep their color.
    /// </summary>
    public static void SetDxfDocument(netDxf.DxfDocument doc)
    {
        //设置标注的默认颜色
        foreach (var item in doc.Layers)
        {
            if (item.Name == "标注")
            {
                item.Color = netDxf.AciColor.Yellow;
            }
        }
    }
}
