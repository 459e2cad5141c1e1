/*
 * Contract that returns a list of Function items for an integer and has a Page operation.
 */
using System.Collections.Generic;

namespace Alrinor.Scanning.View.Infrastructure
{
    public interface IGetToolBar
    {
        List<Function> ItemsEx(int i);
        void Page();
    }
}
