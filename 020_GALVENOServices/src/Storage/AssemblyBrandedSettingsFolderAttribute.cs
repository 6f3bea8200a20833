/*
 * A marker attribute with no data that can only be applied to an assembly.
 */
namespace GALVENO.Services.Storage
{
    using System;
    using System.Runtime.InteropServices;

    [AttributeUsage(AttributeTargets.Assembly)]
    [ComVisible(true)]
    public sealed class AssemblyBrandedSettingsFolderAttribute : Attribute
    {
    }
}
