// Stand-in for the Prime31 P31RestKit namespace: empty; one placeholder type so the namespace exists.
namespace P31RestKit
{
	internal class Placeholder
	{
	}
}
