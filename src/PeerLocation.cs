/*
 * Pairs an avatar id with its position, peer info and informedMe flag.
 */
using QuavaRix;

public class PeerLocation
{
	public long avatarID;

	public LocalPosition pos = default(LocalPosition);

	public PeerInfo info;

	public bool informedMe;
}
