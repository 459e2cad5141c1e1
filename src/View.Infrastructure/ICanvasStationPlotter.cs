/*
 * Extends the stations plotter contract with a settable WPF Canvas property.
 */
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    public interface ICanvasStationPlotter : IStationsPlotter
    {
        Canvas Canvas { get; set; }
    }
}
