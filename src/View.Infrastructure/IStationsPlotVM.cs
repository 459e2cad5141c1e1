/*
 * View-model contract for a stations plot: a zoom factor, a settable pan point, and paired check
 * and action methods for zooming.
 */
using System.Windows;

namespace Alrinor.Scanning.View.Infrastructure
{
    public interface IStationsPlotVM
    {
        double ZoomFactor { get; }
        Point Pan { get; set; }
        bool OnCanZoomAll();
        void OnZoomAll();
        bool OnCanZoomIn();
        void OnZoomIn();
        bool OnCanZoomOut();
        void OnZoomOut();
    }
}
