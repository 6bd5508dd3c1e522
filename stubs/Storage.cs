// Stand-in for Microsoft.Xna.Framework.Storage, which MonoGame does not have: only
// StorageContainer.TitleLocation, the folder the game runs from.
using System;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageContainer
    {
        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }
    }
}
