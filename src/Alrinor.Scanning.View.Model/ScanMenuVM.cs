/*
 * Menu panel view model that starts with no current traverse and opens the station id
 * configuration on request. While the panel is on the stack, it refreshes the project list
 * whenever the measurement control initializes a measurement. The event is subscribed on push and
 * unsubscribed on pop, and this panel never refuses popping.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;

    using Alrinor.Scanning.Measurement;

    public class ScanMenuVM : ScanBaseVM
    {
        public ScanMenuVM(IViewContext context)
            : base(context)
        {
            CurrentTraverse = null;
            Configuration.CurrentTraverseId = Guid.Empty;
        }

        public void OnStationIdConfig()
        {
            PanelStack.Push(new StationIdConfigVM(Context, true));
        }

        public override void OnPushPanel()
        {
            Environment.MeasurementControlInitMeasurementEvent += OnMeasurementControlInitMeasurementEvent;
        }

        public override void OnPopPanel(ref bool refusePopping)
        {
            Environment.MeasurementControlInitMeasurementEvent -= OnMeasurementControlInitMeasurementEvent;
        }

        private void OnMeasurementControlInitMeasurementEvent(InitMeasurementEventArgs eventArgs)
        {
            var project = ScanStore.GetProject(eventArgs.ProjectId);
            ViewModelBase.Tracer.TraceInformation("ScanMenuVM: OnMeasurementControlInitMeasurementEvent => ProjectId {0} Project {1}",
                eventArgs.ProjectId, project.Name);
            // The list is refreshed around the current project's id, not around the project named
            // in the event, which is looked up only for the trace.
            this.UpdateProjectList(this.CurrentProject.Id);
        }
    }
}
