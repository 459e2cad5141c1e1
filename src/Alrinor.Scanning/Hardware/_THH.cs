/*
 * Declares plain data holders and groups of 16-bit function identifiers. The holders are two
 * structs, each with a pair of doubles, and one class with three doubles and an integer. The
 * identifiers are three classes of constant or static numbers. No type here holds any logic; these
 * types only carry values between callers.
 */
namespace Alrinor.Scanning.Hardware
{
// Disable warnings because it is an external interface
#pragma warning disable 1591

	public struct TMC_HZ_V_ANG
	{
		/// <summary>
		/// Because this is a struct, assigning it copies both angles, so changing dHz on a copy
		/// leaves the original untouched.
		/// </summary>
		public System.Double dHz {get; set;}
		public System.Double dV {get; set;}
	}

	/// <summary>
	/// Unlike the two structs, this is a class, so every holder of a reference sees changes made to
	/// its four values.
	/// </summary>
	public class TMC_INCLINE
	{
		public System.Double dAccuracyIncline {get; set;}
		public System.Double dCrossIncline {get; set;}
		public System.Double dLengthIncline {get; set;}
		/// <summary>
		/// InclineTime is the only integer member here; the other three incline values are doubles.
		/// </summary>
		public System.Int32 InclineTime {get; set;}
	}

    public struct MOT_COM_PAIR
	{
		public System.Double adValue0 {get; set;}
		public System.Double adValue1 {get; set;}
	}

	/// <summary>
	/// These IDs are const, so their values are compiled into each caller at build time.
	/// </summary>
	public class CSV_EXECGENERIC
	{
		public const System.UInt16 FUNC_ID_ELMOTORVOLTAGE = 20;

		public const System.UInt16 FUNC_ID_GETHWID = 100;

		public const System.UInt16 FUNC_ID_GETARTICLENO = 102;

		public const System.UInt16 FUNC_ID_GETHWVER = 104;

		public const System.UInt16 FUNC_ID_GETTRACEID = 106;

		public const System.UInt16 FUNC_ID_GETPRODDATE = 108;

		public const System.UInt16 FUNC_ID_SETPPSBAUDRATE = 120;

		public const System.UInt16 FUNC_ID_GETPPSBAUDRATE = 121;

		public const System.UInt16 FUNC_ID_GETPPSUTCSTARTDATE = 123;

		public const System.UInt16 FUNC_ID_GETPPSUTCDATE = 135;

		public const System.UInt16 FUNC_ID_GETLOG = 144;

		public const System.UInt16 FUNC_ID_GETSYNCHRONISATIONCOUNTER = 150;

		public const System.UInt16 FUNC_ID_GETNMEACHECKSUMFAILURECOUNTER = 153;

		public const System.UInt16 FUNC_ID_LASTRECEIVEDNMEAMESSAGE = 154;

		public const System.UInt16 FUNC_ID_GETNMEAWITHOUTPPSPULSECOUNTER = 156;

		public const System.UInt16 FUNC_ID_GETTOTALDRIFTINNS = 157;

		public const System.UInt16 FUNC_ID_GETDRIFTINPPM = 158;

		public const System.UInt16 FUNC_ID_AZMOTORSWITCH = 203;

		public const System.UInt16 FUNC_ID_AZMOTORSTATE = 204;

	}

	public class ANG_EXECGENERIC
	{
		public const System.UInt16 FUNC_ID_GETFPGAREVISIONCODE = 1;
		public const System.UInt16 FUNC_ID_GETRINGBOARDTEMPERATURES = 2;
	}

	public class EDM_DEBUGCMD
	{
		public const System.UInt16 FUNC_ID_GETBOARDID = 250;
		/// <summary>
		/// This one is a static field rather than a const, so callers read its value at run time
		/// and any assignment to it is seen everywhere.
		/// </summary>
		public static System.UInt16 FUNC_ID_GETWFDLOG = 999;
	}
#pragma warning restore 1591
}
