/*
 * Empty subclass of RoomModelBase, so every member it has is inherited.
 */
namespace Brarimex.Xcraft.Server {
	public class RoomModel : RoomModelBase {
	}
}
