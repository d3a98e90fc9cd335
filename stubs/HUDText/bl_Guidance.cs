// Stand-in for the bl_HUDText side a text drifts to.
public enum bl_Guidance
{
	Left,
	Right
}
