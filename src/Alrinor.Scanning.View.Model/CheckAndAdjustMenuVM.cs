/*
 * Runs the check and adjust tools menu: every OnCan method returns true, and each command pushes a
 * panel, shows a message or returns to the main menu, tracing exceptions instead of letting them
 * escape. The angular check shows a welcome message, then runs the tilt check through DoCaAWork,
 * which is given project creation and the target definition panel as its follow-up action.
 * CreateProject replaces the earlier "CnA_" project with a new one holding two setups, and records
 * their station names and setups in CaAHelper. The compensator command first checks the
 * compensator flags and the current tilt.
 */
using System;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// ViewModel of the Plugin menu
    /// </summary>
    public class CheckAndAdjustMenuVM : PluginMenuViewModel
    {
        /// <summary>
        /// Angle value (10.8) arc minutes
        /// </summary>
        static readonly Angle Angle10_8 = Angle.FromDegreeMinSec(0, 10.8, 0);

        /// <summary>
        /// Constructor of the CheckAndAdjustMenuVM
        /// </summary>
        /// <param name="context"></param>
        public CheckAndAdjustMenuVM(IViewContext context) : base(context, "Tools")
        {
        }

        /// <summary>
        /// Creates a new check and adjust project
        /// </summary>
        private void CreateProject()
        {
            try
            {
                // delete existing proj
                var projectId = GetProjectIdByName();
                // GetProjectIdByName returns only the first match, so each call deletes at most
                // one earlier check and adjust project. Guid.Empty means none was found.
                if (projectId != Guid.Empty)
                    ScanStore.DeleteProject(projectId);

                // create new proj
                ScannerType instrumentType;
                var systemInfo = Environment.SystemInfo;
                // The comparison is case sensitive. If the string names no ScannerType member,
                // TryParse leaves instrumentType at its default value and the project is still
                // created.
                Enum.TryParse(systemInfo.InstrumentType, false, out instrumentType);

                var proj = new Project();
                proj.ScannerType = instrumentType;
                // The "CnA_" prefix is what GetProjectIdByName searches for, so the next run finds
                // and deletes this project. The suffix is the local time, to the minute.
                proj.Name = "CnA_" + (DateTime.Now.ToString("yyyyMMdd_HHmm"));
                proj.Date = DateTime.Today;
                              
                // CurrentProject must be set here because both setups are added through it.
                CurrentProject = proj;

                // add stations/setups and store as current
                var station1 = CurrentProject.AddStdSetup(systemInfo.SerialNr, systemInfo.InstrumentType,
                    systemInfo.FirmwareNr, null, "Station-", 0, 0, 0, 0);
                // Both setups get the same instrument data and the "Station-" prefix. Their actual
                // station names are read back from the returned setups.
                var station2 = CurrentProject.AddStdSetup(systemInfo.SerialNr, systemInfo.InstrumentType,
                    systemInfo.FirmwareNr, null, "Station-", 0, 0, 0, 0);               
             
                CaAHelper.CaaStation1Name = station1.StationPoint.Name;
                CaAHelper.CaaStation2Name = station2.StationPoint.Name;

                ScanStore.Update(CurrentProject);

                // Station 2 is made current first and station 1 last, so station 1 stays current
                // when the method ends. Each CaAHelper entry stores the object returned by
                // GetCurrentSetup, not the local variable.
                ScanControl.SetCurrentSetup(station2);
                CaAHelper.Setups[CaAHelper.CaAStation.Station2] = ScanControl.GetCurrentSetup();                                               
                ScanControl.SetCurrentSetup(station1);              
                CaAHelper.Setups[CaAHelper.CaAStation.Station1] = ScanControl.GetCurrentSetup();                             
            }
            catch (Exception ex)
            {
                TraceException(ex);
                // The rethrow keeps the caller from pushing the target definition panel; that
                // caller then traces the exception again.
                throw;
            }
        }

        /// <summary>
        /// Checks, if Check and Adjust parameters can be checked
        /// </summary>
        /// <returns></returns>
        public bool OnCanCheckAngParameters()
        {
            return true;
        }

        /// <summary>
        /// Shows the data input panel for the check and adjust measurements
        /// </summary>
        public void OnCheckAngParameters()
        {
            try
            {
                // The OK callback starts the tilt check. The target definition panel is pushed
                // only if CreateProject returns without throwing.
                MessageBoxOk("Welcome to the Angular Parameter Check.",
                    "Please read the HDS Check & Adjust manual carefully. " +
                    "For starting the Check & Adjust process set up the instrument on the 1st station and level it accurately. " +
                    "Install at least 5 targets according to the recommended measurement configuration described " +                    
                    " in the HDS Check & Adjust manual.",
                    MessageBoxImage.Information, () => DoCaAWork.DoCheckAndAdjustTiltAndDoAction(Context,
                    () =>
                        {
                            try
                            {
                                CreateProject();
                                PanelStack.Push(new CaATargetDefinitionVM(Context, DefaultScanParameters));
                            }
                            catch (Exception ex)
                            {
                                TraceException(ex);
                            }
                        }
                    ));
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        /// <summary>
        /// Checks, if range parameters can be set
        /// </summary>
        /// <returns></returns>
        public bool OnCanSetRangeParameters()
        {
            return true;
        }

        /// <summary>
        /// Shows the range parameters panel
        /// </summary>
        public void OnSetRangeParameters()
        {
            try
            {
                PanelStack.Push(new CaARangeParametersVM(Context));
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        /// <summary>
        /// Checks, if compensator and adjustment parameters can be set
        /// </summary>
        /// <returns></returns>
        public bool OnCanSetTiltCompensator()
        {
            return true;
        }

        /// <summary>
        /// Does nothing when tilt compensation is off. If no parameters are available, the panel
        /// opens without reading the tilt.
        /// </summary>
        private void SetTiltCompensator()
        {
            if (ScannerState.CheckFlag(ScanControlState.TiltCompensationOn))
            {
                if (!ScannerState.CheckFlag(ScanControlState.ParameterAvailable))
                {                  
                    PanelStack.Push(new CaATiltCompParametersVM(Context));
                    return;
                }

                var tilt = ScanControl.GetTilt();
                // Both sides are in radians; 10.8 arc minutes is 0.18 degrees. A larger tilt shows
                // an error, and no panel opens.
                if (tilt.Norm > Angle10_8.Radian)
                {
                    MessageBoxOk("Tilt readings > 10.8' available",
                        "Please level the instrument carefully",
                        MessageBoxImage.Error);
                    return;
                }

                // Reached only when the tilt is at most 10.8'. For example, a tilt of 7' shows a
                // yes/no question and the panel opens only from the dialog callback, while 3'
                // skips to the push below.
                if (tilt.Norm > Angle.FromDegreeMinSec(0, 5, 0).Radian)
                {
                    const string message = "Tilt measurements > 5' available";
                    const string question = "Do you want to continue with the calibration of the tilt sensor?";

                    MessageBoxYesNo(message, question,
                        () => PanelStack.Push(new CaATiltCompParametersVM(Context)));
                    return;
                }

                PanelStack.Push(new CaATiltCompParametersVM(Context));
            }
        }

        /// <summary>
        /// CAA -- Method for setting the the compensator parameters.
        /// </summary>
        public void OnSetTiltCompensator()
        {
            try
            {
                // When compensation is off, the user sees an error and
                // CaACheckCompensatorAndDoAction is not called.
                if (!ScannerState.CheckFlag(ScanControlState.TiltCompensationOn))
                {
                    MessageBoxOk("Error", "Compensator is deactivated!", MessageBoxImage.Error);
                    return;
                }

                // SetTiltCompensator runs only as the callback handed to the compensator check.
                CaACheckCompensatorAndDoAction(() => SetTiltCompensator());
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        /// <summary>
        /// Checks, if current parameters can be shown
        /// </summary>
        /// <returns></returns>
        public bool OnCanShowCurrParameters()
        {
            return true;
        }
    
        /// <summary>
        /// Shows the current calibration parameters in a panel.
        /// </summary>
        public void OnShowCurrParameters()
        {
            try
            {
                PanelStack.Push(new CaACurrParametersVM(Context));
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        public bool OnCanQuit()
        {
            return true;
        }

        public void OnQuit()
        {
            try
            {
                // OnCanQuit returns true, so BackToMainMenu is always reached.
                if (!OnCanQuit())
                    return;
                BackToMainMenu();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        /// <summary>
        /// Gets the id of the check and adjust project
        /// </summary>
        private Guid GetProjectIdByName()
        {
            try
            {
                var projectInfoList = ScanStore.GetProjects();

                // Projects with a null name are skipped. If several names carry the prefix, only
                // the first in the order returned by GetProjects counts.
                var projectInfo = projectInfoList.FirstOrDefault(p => p.Name != null && p.Name.StartsWith("CnA_"));

                // Guid.Empty tells CreateProject that nothing needs deleting.
                return projectInfo == null ? System.Guid.Empty : projectInfo.Id;
            }
            catch (Exception ex)
            {
                TraceException(ex);
                // The exception reaches CreateProject, which traces it a second time and rethrows.
                throw;
            }
        }
    }
}
