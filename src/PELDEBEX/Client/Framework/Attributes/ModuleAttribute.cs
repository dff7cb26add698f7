using System;

namespace PELDEBEX.Client.Framework.Attributes
{
    /// <summary>Marks a panel as a module of the main window; the name is its language key.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
