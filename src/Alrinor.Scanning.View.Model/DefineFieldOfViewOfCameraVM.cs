/*
 * Lets the user pick two points on a live image in a fixed order, top-left first and then
 * bottom-right, as a small state machine over the picks handled by the base view model. The
 * constructor starts the state at WaitLeftTopCorner. Each completed pick stores the vector for the
 * corner being waited on and moves the state forward. The second pick sets Finished and pops the
 * panel. Changing State also raises change events for IsUpperLeft and IsLowerRight, so views bound
 * to those flags refresh together.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
	using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
	public class DefineFieldOfViewOfCameraVM : PickVectorFromLiveImageViewModel
	{
		public enum EState
		{
			NotDefined,
			WaitLeftTopCorner,
			WaitButtomRightCorner,
			Finished
		}

		/// <summary>
		/// Current step of the corner selection; NotDefined is never assigned in this class.
		/// </summary>
		private DefineFieldOfViewOfCameraVM.EState m_State;

		private Vector m_VectorTopLeft;

		private Vector m_VectorButtomRight;

		public Vector SelectedVectorTopLeft
		{
			get
			{
				return this.m_VectorTopLeft;
			}
			private set
			{
				this.m_VectorTopLeft = value;
			}
		}

		public Vector SelectedVectorButtomRight
		{
			get
			{
				return this.m_VectorButtomRight;
			}
			private set
			{
				this.m_VectorButtomRight = value;
			}
		}

		public DefineFieldOfViewOfCameraVM.EState State
		{
			get
			{
				return this.m_State;
			}
			private set
			{
				this.m_State = value;
				// IsUpperLeft and IsLowerRight are computed from State and have no setters of
				// their own, so their change events must be raised here.
				base.OnPropertyChanged("State");
				base.OnPropertyChanged("IsUpperLeft");
				base.OnPropertyChanged("IsLowerRight");
			}
		}

		public bool IsUpperLeft
		{
			get
			{
				return this.State == DefineFieldOfViewOfCameraVM.EState.WaitLeftTopCorner;
			}
		}

		public bool IsLowerRight
		{
			get
			{
				return this.State == DefineFieldOfViewOfCameraVM.EState.WaitButtomRightCorner;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefineFieldOfViewOfCameraVM(IViewContext context, ScanParameter scanParameter, ImageViewerSettings viewerSettings = null) : base(context, scanParameter, viewerSettings)
		{
			this.State = DefineFieldOfViewOfCameraVM.EState.WaitLeftTopCorner;
		}

		/// <summary>
		/// Stores guessCenter for the awaited corner and advances the state: WaitLeftTopCorner goes
		/// to WaitButtomRightCorner, and WaitButtomRightCorner goes to Finished and pops the panel.
		/// In NotDefined or Finished the pick is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void CompletePickTarget(Vector guessCenter)
		{
			DefineFieldOfViewOfCameraVM.EState state = this.State;
			DefineFieldOfViewOfCameraVM.EState eState = state;
			if (eState != DefineFieldOfViewOfCameraVM.EState.WaitLeftTopCorner)
			{
				if (eState == DefineFieldOfViewOfCameraVM.EState.WaitButtomRightCorner)
				{
					// State changes before the vector is stored, so a State listener sees Finished
					// while SelectedVectorButtomRight still holds its old value.
					this.State = DefineFieldOfViewOfCameraVM.EState.Finished;
					this.SelectedVectorButtomRight = guessCenter;
					base.PanelStack.Pop();
				}
			}
			else
			{
				this.State = DefineFieldOfViewOfCameraVM.EState.WaitButtomRightCorner;
				this.SelectedVectorTopLeft = guessCenter;
				// The viewer mode is reset to None once the first corner is stored.
				base.ViewerMode = ViewerMode.None;
			}
		}
	}
}
