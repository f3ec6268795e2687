// Plain stand-in for the VectorDraw CAD component: the enums the program uses, and the namespaces its files import
// without using a type of them.

namespace VectorDraw.Professional.Constants
{
	public enum VdConstPlineFlag
	{
		PlFlagOPEN = 0,
		FlagClosed = 1,
		PlFlagCLOSE = 1,
	}

	/// <summary>Line weights in hundredths of a millimetre, as DXF group 370 stores them.</summary>
	public enum VdConstLineWeight
	{
		LW_0 = 0,
		LW_5 = 5,
		LW_20 = 20,
		LW_25 = 25,
		LW_30 = 30,
		LW_40 = 40,
		LW_BYLAYER = -1,
	}

	public enum VdConstFill
	{
		VdFillModeNone = 0,
		VdFillModeSolid = 1,
		VdFillModeHatch = 2,
		vdFillModeHatch = 2,
		VdFillModePattern = 3,
		VdFillModeLinearStep = 4,
		vdGradient = 5,
	}

	public enum VdConstDimType
	{
		dim_Rotated,
		dim_Aligned,
		dim_Angular3P,
		dim_Diameter,
		dim_Radial,
	}

	/// <summary>Values as DXF group 72 of TEXT stores them.</summary>
	public enum VdConstHorJust
	{
		hjLeft = 0,
		hjCenter = 1,
		hjRight = 2,
	}

	/// <summary>Values as DXF group 73 of TEXT stores them.</summary>
	public enum VdConstVerJust
	{
		vjBase = 0,
		vjBottom = 1,
		vjMiddle = 2,
		vjTop = 3,
	}

	public enum OsnapMode
	{
		VDA_NULL = 0,
		END = 1,
	}
}

// Namespaces the program's files import; the component's types there are not used by the program.
namespace VectorDraw.Errors { internal class NamespaceHolder { } }
namespace VectorDraw.Generics { internal class NamespaceHolder { } }
namespace VectorDraw.Professional.Actions.ConnectionStorage { internal class NamespaceHolder { } }
namespace VectorDraw.Professional.AuxiliaryClasses { internal class NamespaceHolder { } }
namespace VectorDraw.Professional.ToolWindow { internal class NamespaceHolder { } }
namespace VectorDraw.Professional.vdDocuments { internal class NamespaceHolder { } }
