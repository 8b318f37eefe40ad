/// <summary>
/// Declares the same seven values, 0 to 6, twice: globally and inside JPGameEngineDLL.
/// </summary>
public enum DirectXTimer
{
	Reset=0,
	Start=1,
	Stop=2,
	Advance=3,
	GetAbsoluteTime=4,
	GetApplicationTime=5,
	GetElapsedTime=6
}

namespace JPGameEngineDLL
{
	public enum DirectXTimer
	{
		Reset=0,
		Start=1,
		Stop=2,
		Advance=3,
		GetAbsoluteTime=4,
		GetApplicationTime=5,
		GetElapsedTime=6
	}
}
