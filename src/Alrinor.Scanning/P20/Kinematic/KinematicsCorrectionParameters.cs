/*
 * Copies calibration values from a KinParams object into column vectors, small matrices and
 * scalars. It builds a 3x3 matrix from the two angles Xi1 and Xi2, and recomputes eleven
 * temperature-dependent scalars as linear functions of the offset from the base temperature. Every
 * constructor ends in LoadCorrectionParameters, which runs the loaders in a fixed order, builds
 * that matrix, and then forces ChangeTemperature. ChangeTemperature recomputes the scalars and
 * raises TemperatureChanged, so subscribers always see values that match Temperature. KinParams,
 * Temperature and the derived values change only through LoadCorrectionParameters and
 * ChangeTemperature; CCDMountRotationOffset alone has a public setter.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.P20.Kinematic
{
  /// <summary>
  /// Holds one consistent set of derived values for one KinParams and one Temperature. Calling
  /// LoadCorrectionParameters again replaces every matrix and scalar in place.
  /// </summary>
  public class KinematicsCorrectionParameters
  {
    /// <summary>
    /// Backing delegate for TemperatureChanged. The add and remove accessors replace it only
    /// through Interlocked.CompareExchange.
    /// </summary>
    private Action _temperatureChanged;
    /// <summary>
    /// Built by ComputeExMMatrix from KinParams.Xi1 and Xi2 rather than read directly from
    /// KinParams.
    /// </summary>
    private double[,] _exMMatrix;
    /// <summary>
    /// Row-major copy of the EXS entries. LoadExsMatrix also derives CCDMountRotationOffset from
    /// it.
    /// </summary>
    private double[,] _exsMatrix;
    private double[,] _z;
    private double[,] _rx;
    private double[,] _cp;
    private double[,] _cq;
    private double[,] _a;
    private double[,] _b;
    private double[,] _zsM;
    private double[,] _ehPI;
    private double[,] _rp;
    private double[,] _op;
    private Alrinor.Scanning.Control.KinParams _kinParams;
    /// <summary>
    /// A 2x1 column with the same value in both rows, computed in LoadCameraParameters from
    /// CameraPixelSize.
    /// </summary>
    private double[,] _imageCenterPixel;
    private Temperature _temperature;
    private double _lam1;
    private double _lam2;
    private double _mu;
    private double _eps;
    private double _delEl;
    private double _soy;
    private double _mox;
    private double _ls2;
    private double _ls3;
    private double _rangeOffset;
    private double _rangeScale;
    private double _c;
    /// <summary>
    /// Holds whatever kinParams.ImageDisplacementVectors returned; no copy is made here.
    /// </summary>
    private uint[] _imageDisplacement;
    private double _sigCam;
    private double _cameraFocalLength;
    private double _cameraPixelSize;
    private double _ccdMountRotationOffset;


    /// <summary>
    /// Chains through the single-argument constructor, so the defaults are evaluated at
    /// KinParams.BaseTemperature.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public KinematicsCorrectionParameters()
      : this(KinParams.GenerateDefaultKinParams())
    {
    }

    /// <summary>
    /// Passes other's KinParams and Temperature into the full constructor, so every derived value
    /// is recomputed from them instead of being read from other's fields. Subscribers of other's
    /// TemperatureChanged are not carried over.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public KinematicsCorrectionParameters(KinematicsCorrectionParameters other)
      : this(other.KinParams, other.Temperature)
    {
    }

    /// <summary>
    /// Temperature must be assigned before LoadCorrectionParameters, because the load ends with
    /// ChangeTemperature(Temperature, true). If the order were swapped, the scalars would be
    /// computed for the default Temperature value. No handler can be attached yet, so the event
    /// raised during construction reaches no one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public KinematicsCorrectionParameters(KinParams kinParams, Temperature temperature)
    {
      Temperature = temperature;
      LoadCorrectionParameters(kinParams);
    }

    /// <summary>
    /// At the base temperature the Celsius offset in UpdateTemperatureDependentParameters is zero,
    /// so each scalar starts as its AtBaseTemperature plus UserAtBaseTemperature value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public KinematicsCorrectionParameters(KinParams kinParams)
    : this(kinParams, Alrinor.Scanning.Control.KinParams.BaseTemperature)
    {
    }

    /// <summary>
    /// Public, so a live instance can be reloaded with new calibration. KinParams is assigned first
    /// because every loader reads the property, not the argument.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LoadCorrectionParameters(KinParams kinParams)
    {
      KinParams = kinParams;
      LoadZeroPointParameters();
      LoadCollimationParameters();
      // Sets CCDMountRotationOffset as a side effect, overwriting any value set earlier through
      // its public setter.
      LoadExsMatrix();
      LoadCameraParameters();
      ComputeExMMatrix();
      // Forcing is needed because Temperature has not changed. Without it, the equality check in
      // ChangeTemperature would return early, and the scalars would keep the values from the
      // previous KinParams.
      bool forceChange = true;
      // Also raises TemperatureChanged, so subscribers hear about a reload even when the
      // temperature is the same.
      ChangeTemperature(Temperature, forceChange);
      // Assigned after the event has been raised. Handlers running inside the ChangeTemperature
      // call above still read the previous array, which is null on the first load.
      ImageDisplacement = kinParams.ImageDisplacementVectors;
    }

    public Alrinor.Scanning.Control.KinParams KinParams
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _kinParams;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _kinParams = value;
      }
    }

    /// <summary>
    /// Custom accessors use a lock-free retry loop instead of a lock, so concurrent add and remove
    /// calls cannot lose each other's handlers.
    /// </summary>
    public event Action TemperatureChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      add
      {
        // Snapshot of the current delegate list; each attempt builds the combined list from this
        // snapshot.
        Action action = _temperatureChanged;
        Action action2;
        do
        {
          action2 = action;
          Action newAction = (Action)Delegate.Combine(action2, value);
          // The swap succeeds only if the field still holds the snapshot. Otherwise
          // CompareExchange returns the newer value, and the loop retries with it.
          action = System.Threading.Interlocked.CompareExchange(ref _temperatureChanged, newAction, action2);
        }
        while (action != action2);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      remove
      {
        Action action = _temperatureChanged;
        Action action2;
        do
        {
          action2 = action;
          // Delegate.Remove leaves the list unchanged when value is not subscribed, so the
          // exchange still succeeds and the loop ends.
          Action newAction = (Action)Delegate.Remove(action2, value);
          action = System.Threading.Interlocked.CompareExchange(ref _temperatureChanged, newAction, action2);
        }
        while (action != action2);
      }
    }

    /// <summary>
    /// Recomputes the temperature-dependent scalars and then notifies subscribers. The early return
    /// skips both when the temperature is equal, as decided by Temperature's == operator, and
    /// forceChange is false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ChangeTemperature(Temperature temperature, bool forceChange)
    {
      if (Temperature == temperature && !forceChange)
      {
        return;
      }
      Temperature = temperature;
      // Runs before the event, so handlers reading Lam1 through RangeScale see values for the new
      // temperature.
      UpdateTemperatureDependentParameters();
      // The handler is invoked only when at least one subscriber is attached.
      if (this._temperatureChanged != null)
      {
        _temperatureChanged();
      }
    }
    /// <summary>
    /// Returns the stored array itself, unlike the matrix properties below.
    /// </summary>
    public double[,] ImageCenterPixel
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _imageCenterPixel;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _imageCenterPixel = value;
      }
    }

    public Temperature Temperature
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _temperature;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _temperature = value;
      }
    }

    /// <summary>
    /// Lam1, Lam2, Mu, Eps, DelEl, Soy, Mox, LS2, LS3, RangeOffset and RangeScale are written only
    /// by UpdateTemperatureDependentParameters.
    /// </summary>
    public double Lam1
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _lam1;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _lam1 = value;
      }
    }

    public double Lam2
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _lam2;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _lam2 = value;
      }
    }

    public double Mu
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _mu;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _mu = value;
      }
    }

    public double Eps
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _eps;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _eps = value;
      }
    }

    public double DelEl
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _delEl;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _delEl = value;
      }
    }

    public double Soy
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _soy;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _soy = value;
      }
    }

    public double Mox
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _mox;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _mox = value;
      }
    }

    public double LS2
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _ls2;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _ls2 = value;
      }
    }

    public double LS3
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _ls3;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _ls3 = value;
      }
    }

    public double RangeOffset
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _rangeOffset;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _rangeOffset = value;
      }
    }

    public double RangeScale
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _rangeScale;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _rangeScale = value;
      }
    }

    /// <summary>
    /// The matrix getters return the result of MatrixFunctions.Duplicate, not the backing field.
    /// </summary>
    public double[,] EX_M_Matrix
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_exMMatrix);
      }
    }

    public double[,] EXSMatrix
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_exsMatrix);
      }
    }

    public double[,] Z_
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_z);
      }
    }

    /// <summary>
    /// Set only in LoadZeroPointParameters from KinParams.c_.
    /// </summary>
    public double C_
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _c;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _c = value;
      }
    }

    public double[,] RX
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_rx);
      }
    }

    public double[,] CP
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_cp);
      }
    }

    public double[,] CQ
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_cq);
      }
    }

    public double[,] A
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_a);
      }
    }

    public double[,] B
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_b);
      }
    }

    public double[,] ZsM_
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_zsM);
      }
    }

    public double[,] EhPI
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_ehPI);
      }
    }

    public double[,] RP
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_rp);
      }
    }

    public double[,] OP
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return MatrixFunctions.Duplicate(_op);
      }
    }

    /// <summary>
    /// Returns the stored array directly; only LoadCorrectionParameters replaces it.
    /// </summary>
    public uint[] ImageDisplacement
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _imageDisplacement;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _imageDisplacement = value;
      }
    }

    /// <summary>
    /// Sig_Cam, CameraFocalLength and CameraPixelSize are copied from KinParams in
    /// LoadCameraParameters and do not depend on temperature.
    /// </summary>
    public double Sig_Cam
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _sigCam;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _sigCam = value;
      }
    }

    public double CameraFocalLength
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _cameraFocalLength;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _cameraFocalLength = value;
      }
    }

    public double CameraPixelSize
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _cameraPixelSize;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        _cameraPixelSize = value;
      }
    }

    /// <summary>
    /// Loads C_ and packs z_1..z_3 into a 3x1 column and rX1, rX2 into a 2x1 column.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LoadZeroPointParameters()
    {
      C_ = KinParams.c_;
      _z = new double[3, 1]
      {
        {
          KinParams.z_1
        },
        {
          KinParams.z_2
        },
        {
          KinParams.z_3
        }
      };
      _rx = new double[2, 1]
      {
        {
          KinParams.rX1
        },
        {
          KinParams.rX2
        }
      };
    }

    /// <summary>
    /// Packs the four pairs cP, cQ, a and b into separate 2x1 columns, with the first component in
    /// row 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LoadCollimationParameters()
    {
      _cp = new double[2, 1]
      {
        {
          KinParams.cP1
        },
        {
          KinParams.cP2
        }
      };
      _cq = new double[2, 1]
      {
        {
          KinParams.cQ1
        },
        {
          KinParams.cQ2
        }
      };
      _a = new double[2, 1]
      {
        {
          KinParams.a1
        },
        {
          KinParams.a2
        }
      };
      _b = new double[2, 1]
      {
        {
          KinParams.b1
        },
        {
          KinParams.b2
        }
      };
    }

    /// <summary>
    /// Entry EXSij goes to row i-1, column j-1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LoadExsMatrix()
    {
      _exsMatrix = new double[3, 3]
      {
        {
          KinParams.EXS11,
          KinParams.EXS12,
          KinParams.EXS13
        },
        {
          KinParams.EXS21,
          KinParams.EXS22,
          KinParams.EXS23
        },
        {
          KinParams.EXS31,
          KinParams.EXS32,
          KinParams.EXS33
        }
      };
      // Only angles[1, 0] is kept from the decomposition result; the other entries are discarded.
      double[,] angles = Geometry.DecomposeRotationMatrix(_exsMatrix);
      CCDMountRotationOffset = angles[1, 0];
    }

    /// <summary>
    /// Unlike the other derived values, this has a public setter. Its value lasts only until the
    /// next LoadCorrectionParameters.
    /// </summary>
    public double CCDMountRotationOffset
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _ccdMountRotationOffset;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        _ccdMountRotationOffset = value;
      }
    }

    /// <summary>
    /// Loads the camera column vectors, the 2x2 EhPI matrix and the camera scalars, then derives
    /// ImageCenterPixel.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LoadCameraParameters()
    {
      _zsM = new double[3, 1]
      {
        {
          KinParams.ZsM_1
        },
        {
          KinParams.ZsM_2
        },
        {
          KinParams.ZsM_3
        }
      };
      _ehPI = new double[2, 2]
      {
        {
          KinParams.EhPI11,
          KinParams.EhPI12
        },
        {
          KinParams.EhPI21,
          KinParams.EhPI22
        }
      };
      _rp = new double[2, 1]
      {
        {
          KinParams.RP1
        },
        {
          KinParams.RP2
        }
      };
      _op = new double[2, 1]
      {
        {
          KinParams.OP1
        },
        {
          KinParams.OP2
        }
      };
      Sig_Cam = KinParams.Sig_Cam;
      CameraFocalLength = KinParams.FocLen;
      // Only PixelSizeX is read, so the same pixel size is used for both image axes.
      CameraPixelSize = KinParams.PixelSizeX;
      // Must follow the CameraPixelSize assignment above. Example: a pixel size of 0.005 gives
      // 1920 * 0.005 / 2 = 4.8, in the units of PixelSizeX. The fixed count of 1920 pixels is used
      // for both rows.
      double halfOfTotalImageLength = 1920.0 * CameraPixelSize / 2.0;
      ImageCenterPixel = new double[2, 1]
      {
        { halfOfTotalImageLength },
        { halfOfTotalImageLength }
      };
    }

    /// <summary>
    /// The result equals a rotation about z by Xi2 multiplied by a rotation about x by Xi1, in that
    /// order. Math.Cos and Math.Sin take radians, so Xi1 and Xi2 are read as radians. With Xi1 =
    /// Xi2 = 0, the matrix is the identity.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ComputeExMMatrix()
    {
      double cosXi1 = Math.Cos(KinParams.Xi1);
      double cosXi2 = Math.Cos(KinParams.Xi2);
      double sinXi1 = Math.Sin(KinParams.Xi1);
      double sinXi2 = Math.Sin(KinParams.Xi2);
      _exMMatrix = new double[3, 3]
      {
        {
          cosXi2,
          (0.0 - sinXi2) * cosXi1,
          sinXi2 * sinXi1
        },
        {
          sinXi2,
          cosXi2 * cosXi1,
          (0.0 - cosXi2) * sinXi1
        },
        {
          0.0,
          sinXi1,
          cosXi1
        }
      };
    }

    /// <summary>
    /// Each scalar is its base value plus its user value plus a slope times the temperature offset.
    /// Example: lam1AtBaseTemperature 0.001, lam1UserAtBaseTemperature 0.0002, lam1DeltaP 0.00001
    /// and an offset of 5 give Lam1 = 0.001 + 0.0002 + 0.00005 = 0.00125.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void UpdateTemperatureDependentParameters()
    {
      // The Celsius value of Temperature minus the base temperature, so it is zero at base and
      // negative below it.
      double celsius = (Temperature - KinParams.BaseTemperature).Celsius;
      Lam1 = KinParams.lam1AtBaseTemperature + KinParams.lam1UserAtBaseTemperature + KinParams.lam1DeltaP * celsius;
      Lam2 = KinParams.lam2AtBaseTemperature + KinParams.lam2UserAtBaseTemperature + KinParams.lam2DeltaP * celsius;
      Mu = KinParams.muAtBaseTemperature + KinParams.muUserAtBaseTemperature + KinParams.muDeltaP * celsius;
      Eps = KinParams.epsAtBaseTemperature + KinParams.epsUserAtBaseTemperature + KinParams.epsDeltaP * celsius;
      DelEl = KinParams.delElAtBaseTemperature + KinParams.delElUserAtBaseTemperature + KinParams.delElDeltaP * celsius;
      Soy = KinParams.soyAtBaseTemperature + KinParams.soyUserAtBaseTemperature + KinParams.soyDeltaP * celsius;
      Mox = KinParams.moxAtBaseTemperature + KinParams.moxUserAtBaseTemperature + KinParams.moxDeltaP * celsius;
      LS2 = KinParams.ls2AtBaseTemperature + KinParams.ls2UserAtBaseTemperature + KinParams.ls2DeltaP * celsius;
      LS3 = KinParams.ls3AtBaseTemperature + KinParams.ls3UserAtBaseTemperature + KinParams.ls3DeltaP * celsius;
      // Range offset and scale use the rngOff and rngScl names in KinParams but follow the same
      // linear rule.
      RangeOffset = KinParams.rngOffAtBaseTemperature + KinParams.rngOffUserAtBaseTemperature + KinParams.rngOffDeltaP * celsius;
      RangeScale = KinParams.rngSclAtBaseTemperature + KinParams.rngSclUserAtBaseTemperature + KinParams.rngSclDeltaP * celsius;
    }
  }

}
