/*
 * Runs the external camera field orientation calculation on a set of measurements and hands the
 * result back to the caller. Run wraps the calculation in an ActivityGroup, starts it through the
 * view model's ScanControl and pushes a wait panel. When that panel is popped, the single last
 * result is stored in ExtCamFieldOrientCalculation and the caller's callback runs. With null
 * inputs nothing is started and the callback runs at once. The configuration properties forward to
 * the view model's Context.
 */
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrinor.Scanning.View.Model
{
  using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
  public class CamOriCalculation : IConfigEnvironmentProvider
  {
    private readonly IEnumerable<ExtCamOrientMeasurement> calculationInputs;
    public ExtCamFieldOrientCalculationResult ExtCamFieldOrientCalculation;
    private readonly ICamOriVM viewModel;
    private bool returnValue;

    public bool Return
    {
      get
      {
        return returnValue;
      }
      private set
      {
        returnValue = value;
      }
    }

    public IViewContext Context
    {
      get
      {
        return viewModel.Context;
      }
    }

    public ViewEnvironment Environment
    {
      get
      {
        return Context.Environment;
      }
    }

    public ViewConfiguration Configuration
    {
      get
      {
        return Context.Configuration;
      }
      set
      {
        Context.Configuration = value;
      }
    }

    public ScanParameter DefaultScanParameters
    {
      get
      {
        return Context.DefaultScanParameters;
      }
      set
      {
        Context.DefaultScanParameters = value;
      }
    }

    public CamOriCalculation(ICamOriVM vmb, IEnumerable<ExtCamOrientMeasurement> calculationInputs)
    {
      viewModel = vmb;
      this.calculationInputs = calculationInputs;
    }

    public void Run(Action onPopped)
    {
      if (calculationInputs != null)
      {
        // ToList enumerates the inputs once at this point, so the calculation gets a fixed list.
        var extCamFieldOrientCalculation = new ExtCamFieldOrientCalculation(calculationInputs.ToList());
        var g = new ActivityGroup("Field Orient Calculation", extCamFieldOrientCalculation);
        viewModel.ScanControl.Run(g, viewModel.Environment.ScanStoreConnection);
        viewModel.PanelStack.Push(new WaitForTaskVM(Context, StringTable.Translate("External Camera Image Calculation@TitleBar"), g), () =>
        {
          try
          {
            // Single throws unless there is exactly one last result, and the cast throws if that
            // result has another type; either way onPopped is not reached.
            ExtCamFieldOrientCalculation = (ExtCamFieldOrientCalculationResult)viewModel.ScanControl.GetLastResults().Values.Single();
          }
          catch (Exception ex)
          {
            throw ex;
          }
          onPopped();
        });
      }
      else
        onPopped();
    }
  }
}
