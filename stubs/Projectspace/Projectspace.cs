// Stand-in for the outside Projectspace namespace, which the game imports but takes nothing from.
namespace Projectspace {
	// Placeholder so the namespace exists; nothing in the game uses it.
	public static class Placeholder {}
}
