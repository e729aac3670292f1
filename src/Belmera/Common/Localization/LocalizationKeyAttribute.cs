using System;

namespace Belmera.Common.Localization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizationKeyAttribute : Attribute
    {
    }
}
