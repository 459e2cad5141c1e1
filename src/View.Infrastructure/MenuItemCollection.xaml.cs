/*
 * Concrete list type for MenuItem entries, held by MenuGrid's StaticMenuItems.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System.Collections.Generic;

    public class MenuItemCollection : List<MenuItem>
    {
    }
}
