/*
 * EventAction names two kinds of change: Create (0) and Delete (1).
 */
namespace SolriLin {
	public enum EventAction { Create, Delete };
}
