/// <summary>
/// The local axis that a car door turns about when CarEnterAnimation opens or closes it.
/// </summary>
public enum DoorAxis
{
	Xaxis,
	Yaxis,
	Zaxis
}
