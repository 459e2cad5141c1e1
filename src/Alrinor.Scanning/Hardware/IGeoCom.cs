// interface to translation of the functions in geocomdefexp.h for the FPGAserver

namespace Alrinor.Scanning.Hardware
{
    public enum COM_BAUD_RATE
    {
        COM_BAUD_19200 = 0,
        COM_BAUD_38400,
        COM_BAUD_57600,
        COM_BAUD_115200
    }

    public enum COM_FORMAT
    {
        COM_ASCII = 0,
        COM_BINARY
    }

    public enum COM_PORT
    {
        COM_1 = 0,
        COM_2,
        COM_3,
        COM_4
    }

    public enum BOOLE
    {
        FALSE = 0,
        TRUE  = 1
    }

    // ANG enums
    public enum TMC_INCLINE_MODE
    {
      TMC_INC_FAST          = 0,/*!< Fast reaction of alpha level */ 
      TMC_INC_NORMAL        = 1,/*!< Normal reaction of alpha level */
      TMC_INC_LONG          = 2,/*!< Little noise sensible alpha level */
      TMC_INC_PLANE         = 3/*!< Planetary mode */
    };

    public enum TMC_SCN_INCLINE_PRG
    {
      TILT_MODE_RAW      = 0x0,    /*!< Raw Data      */
      TILT_MODE_ORI      = 0x1,    /*!< Oriented data */
      TILT_MODE_ORI_AZ0  = 0x2,    /*!< Incline measurement on additional pattern  */
      TILT_MODE_AUTO     = 0x5     /*!< Get incline data from most recent measurement 
                                     out of Tilt Compensation module */
    };
    // ANG enums end

    // AUT enums
    public enum AUT_POSMODE
    {
        AUT_NORMAL  = 0,
        AUT_PRECISE = 1,
        AUT_FAST    = 2,
        AUT_FAST_EL = 3
    }

    public enum AUT_ATRMODE
    {
        AUT_POSITION = 0,
        AUT_TARGET   = 1
    }
    // AUT enums end

    // MOT enums
    public enum MOT_SCAN_MODE : ushort
    {
        SAWTOOTH     = 0,
        BISCAN       = 1,
        TRIANGLE     = 2,
        DOME         = 3,
        SPLIT        = 4,
        REVERSE_DOME = 5,
        TWOFACE      = 6,
        UNISCAN      = 7,
        PROFILER     = 8
    }

    public enum MOT_SC_ANGLE_MODE
    {
        MOT_CORRECTED = 0,
        MOT_ORI       = 1,
        MOT_RAW       = 2
    }

    public enum MOT_VOLTAGE_SUPPLY
    {
        MOT_SUP_INT_BATTERY      = 0,
        MOT_SUP_EXT_BATTERY      = 1,
        MOT_SUP_EXT_SUP          = 2,
        MOT_SUP_INT_BATTERY_COLD = 4
    }

    public enum MOT_WFD_MODE : ushort
    {
        AVG1_MOVMEAN4              = 15,
        AVG2_MOVMEAN4              = 19,
        AVG4_MOVMEAN4              = 23,
        AVG8_MOVMEAN4              = 16,
        AVG16_MOVMEAN4             = 28,
        AVG32_MOVMEAN4             = 30,
        LASER_POINTER_OFF          = 11,
        AVG1_MOVMEAN0              = 12,
        AVG2_MOVMEAN0              = 18,
        AVG4_MOVMEAN0              = 22,
        AVG8_MOVMEAN0              = 13,
        AVG16_MOVMEAN0             = 27,
        AVG32_MOVMEAN0             = 29,
        SCAN_FIX_APD_VOLT          = 9,
        TRANSPARENT                = 24,
        SINGLE_SHOT_FIX            = 1,
        SINGLE_SHOT_AUTO           = 2,
        CAMERACAL                  = 31,
        AVG1_MOVMEAN0_RANGE        = 32,
        AVG2_MOVMEAN0_RANGE        = 33,
        AVG4_MOVMEAN0_RANGE        = 34,
        AVG8_MOVMEAN0_RANGE        = 35,
        AVG16_MOVMEAN0_RANGE       = 36,
        AVG32_MOVMEAN0_RANGE       = 37,
        AVG1_MOVMEAN0_TGT2         = 39,
        AVG1_MOVMEAN0_LONGRANGE    = 41,
        AVG2_MOVMEAN0_LONGRANGE    = 42,
        AVG4_MOVMEAN0_LONGRANGE    = 43,
        AVG8_MOVMEAN0_LONGRANGE    = 44,
        AVG16_MOVMEAN0_LONGRANGE   = 45,
        AVG32_MOVMEAN0_LONGRANGE   = 46,
        AVG1_MOVMEAN0_MEDIUMRANGE  = 47,
        AVG2_MOVMEAN0_MEDIUMRANGE  = 48,
        AVG4_MOVMEAN0_MEDIUMRANGE  = 49,
        AVG8_MOVMEAN0_MEDIUMRANGE  = 50,
        AVG16_MOVMEAN0_MEDIUMRANGE = 51,
        AVG32_MOVMEAN0_MEDIUMRANGE = 52
    }
    // MOT enums end

    public enum  ICameraStates
    {
        /// <summary>
        /// dll constructed but not initialized
        /// </summary>
        NotInitialized,
        /// <summary>
        /// dll is transitioning to ready
        /// note: order of states must remain same as take depends on it
        /// </summary>
        Initializing,
        Idle,
        /// <summary>
        /// Taking a single picture (non Live Image Mode)
        /// </summary>
        ShootingSingleImage,
        AquiringImageData,
        VideoImaging,
        Faulted,
        Disposed
    }

    public interface IDisplayControl
    {
        int GetBrightness();

        void SetBrightness(int targetBrightness);
    }

    public interface IGeoCom
    {
        // debugging
        string GeoComHistory(bool clear);

        // Some basic communication commands.
        short COM_GetTimeOut(ref short nSeconds);
        short COM_SetTimeOut(short nSeconds);
        short COM_CloseConnection();
        short COM_End();
        short COM_SendAndWait(string szRequest, ref string szReply);
        short COM_SendAndWait(string szRequest, ref string szReply, short timeout);
        short COM_GetErrorText(short retCode, ref string szErrText);
        short COM_NullProc_0 ();
        short COM_GetSWVersion_110(ref short nRel, ref short nVer, ref short nSubVer);

        // Temperature commands from the CSV group.
        short CSV_GetTemp_5158(uint ulSensorID, ref double dTemperature);

        // Status commands from the CSV group.
        short CSV_GetStatusInfo_5115(ref int rlStatusWord, ref int rlError);

        // Generic commands.
        short CSV_ExecGeneric_5142(ushort unFunctionID, string InParam, ref string OutParam);

        // synchronization with PPS
        short CSV_GetSynchState_5172 (ref BOOLE bIsSynchronized);

        // The following commands are from the EDM group.
        short EDM_GetSWVersion_1054(ref short nRel, ref short nVer, ref short nSubVer);
        short EDM_GetCalValue_1105(uint ulIndex, ref string szValue);
        short EDM_SetCalValue_1104(uint ulIndex, string szValue);
        // but uses an implementation in geoidentcpp.cpp!!!
        short EDM_GetTemp_1093(ushort unSensor, ref double rdTemp);
        short EDM_GetStatus_1097(ref uint rulStatus);
        short EDM_LaserOnOff_1090(ON_OFF_TYPE eOnOff);
        short EDM_Laserpointer_1004(ON_OFF_TYPE eSwitch);    
        // Measurements
        short EDM_GetSingleDist_1094(uint ulAccu, ref double rlDistance);
        short EDM_GetOpticalRevision(ref short rev);
        short EDM_GetLaserSafetySwitch(ref short laserSafety);
        short EDM_CheckNadirAndCalibrate_1096(ref long status);
        short EDM_GetBoardId (ref string boardId);
        short EDM_StoreCalibration_1102 ();

        // Generic commands.
        short EDM_ExecGeneric_1074(string inParam, ref string outParam);

        // The following are ANG calls
        short ANG_SetElOffset_3022(double dElOffset, BOOLE bCalWrite);    
        short ANG_GetElOffset_3023(ref double dElOffset);
        // Generic commands.
        short ANG_ExecGeneric_3011(ushort unFunctionID, string InParam, ref string OutParam);

        // The following commands are from the TMC groupp.
        short TMC_GetIncline_2001(TMC_INCLINE_MODE eMode, ref TMC_INCLINE Incline);
        short TMC_GetInclineIndex_2071(out double dL_Index, out double dQ_Index);
        short TMC_SetFineInclineIndex_2076(double dL_Index, double dQ_Index);
        // Angle correction
        short TMC_GetRawAngle_2169(ref TMC_HZ_V_ANG RawAngle);
        short TMC_GetOriAngle_2170(ref TMC_HZ_V_ANG OriAngle);
        short TMC_UpdateKinParameters_2171(double dTemperature, double dElevationOffset, double dRangeOffset);

        short TMC_GetTilt_2174(TMC_SCN_INCLINE_PRG eTiltPrg, ref double dLengthIncl, ref double dCrossIncl);
        //Does not Detect tilt sensors --> use TMC_GetInclineIndex_2071 instead
        short TMC_StartDetFineInclIdx_2175(ushort unNumberOfInclValues);
        short TMC_GetDetFineIncIdxResultIdx_2176(out double dL_Index, out double dQ_Index);

        // The following commands are from the MOT groupp.
        short MOT_SetVelocity_6004(MOT_COM_PAIR RefOmega);
        short MOT_GetSpeed_6049(ref double dHz_Speed, ref double dV_Speed);
        short MOT_Scan_6057();

        short MOT_ScanInit_6082
        (
              double    dCenter_Hz
            , double    dCenter_V
            , double    dWindowWidth
            , double    dWindowHeight
            , uint      ulNumberLines
            , uint      ulNumberPoints
            , double    dLineTime
            , MOT_SCAN_MODE unScanMode
            , MOT_WFD_MODE ulWfdMode
            , MOT_SC_ANGLE_MODE eAngMode
            , ref double dScanDuration
        );

        short MOT_ScanSpeed_6081
        (
              double    dWindowWidth 
            , double    dWindowHeight
            , uint      ulNumberLines
            , uint      ulNumberPoints
            , double    dMaxLidarSpeed
            , MOT_SCAN_MODE     unScanMode
            , MOT_WFD_MODE      ulWfdMode
            , ref double        dLineTime
            , ref double        dTopSpeed
            , ref double        dScanDuration
            , ref uint          ulFrontScanLines
            , ref uint          ulBackScanLines
        );

        short MOT_PauseScan_6053();
        short MOT_ResumeInit_6054(uint ulLine);
        short MOT_ResumeScan_6055();
        short MOT_StopScan_6056();

        short MOT_SetVoltageSupply_6084(MOT_VOLTAGE_SUPPLY voltageSupply);
        short MOT_HaltScan_6085();

        // The following commands are from the AUT group.
        short AUT_MakePositioning_9027
        (
              double dHz
            , double dV
            , AUT_POSMODE ePOSMode
            , AUT_ATRMODE eATRMode
            , BOOLE bDummy
        );

        short AUT_TestTriggerAngle_9096(double dElTrgAngle, uint ulNumberTrg, double dDeltaAngle);

        //Access the DWords of the corresponding device register through a host interface
        //(communication port). The addresses used in this function are local addresses. To
        //access global device addresses please use the asynchronous functions of the Host
        //Interface.
        short Read_FPGA_Register_6066 (uint address, out uint value);
    }
}
