/*
 * Gives a property grid a closed drop-down of five scheme names: standard values are supported and
 * exclusive, so the editor offers only these strings and no free text.
 */
using System.ComponentModel;

namespace NumWeather
{
    /// <summary>
    /// 配色方案的下拉列表：getColor 认得的五种方案
    /// </summary>
    public class ColorKindConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new string[] { "红_绿_蓝", "Grids颜色", "浅红_深红", "浅蓝_深蓝", "红_蓝" });
        }
    }
}
