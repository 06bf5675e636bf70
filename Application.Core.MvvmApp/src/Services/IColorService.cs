/*
 * Contract for looking up colors by resource name, attribute id or color name, returned as Color,
 * id or string.
 */
using System.Drawing;

namespace Application.Core.MvvmApp.Services
{
    public interface IColorService
    {
        Color GetColor(string resourceName);

        int GetColorId(int attributeId);

        int GetColorId(string colorName);

        string GetColorString(string resourceName);

        string GetColorString(int attributeId);
    }
}
