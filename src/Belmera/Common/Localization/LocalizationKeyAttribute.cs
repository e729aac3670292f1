/*
 * Empty marker attribute with no members or usage limits.
 */
using System;

namespace Belmera.Common.Localization
{
    public class LocalizationKeyAttribute : Attribute
    {
    }
}
