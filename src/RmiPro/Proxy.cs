/*
 * Turns each of twenty named calls into an outgoing Proud message. Each call writes a fixed
 * numeric RMI ID, then the caller's already-serialized payload bytes, and passes the message with
 * its name and ID to the inherited RmiSend. IDs run from 1001 to 1020, one per call in the order
 * the methods appear. Each call has a single-host overload and a host-array overload; the
 * single-host form wraps its host in a one-element array so both reach RmiSend the same way.
 * GetRmiIDList returns the ID list kept in RmiPro.Common.
 */
namespace RmiPro
{
	/// <summary>
	/// Subclasses RmiProxy to reach the inherited core and RmiSend. Its only fields are string
	/// constants, so every send builds what it needs from its own arguments and no state carries
	/// from one call to the next.
	/// </summary>
	internal class Proxy : Nettention.Proud.RmiProxy
	{
		/// <summary>
		/// These names go to RmiSend next to each call's numeric ID. The two travel together, so a
		/// renamed call needs its string and its ID kept in step. The Emotion methods pass
		/// RmiName_First instead of this constant; both hold the same text.
		/// </summary>
		private const string RmiName_Emotion = "Emotion";
		private const string RmiName_PositionSpawn = "PositionSpawn";
		private const string RmiName_PositionMove = "PositionMove";
		private const string RmiName_FurnitureSit = "FurnitureSit";
		private const string RmiName_FieldDecoSit = "FieldDecoSit";
		private const string RmiName_FacilitySit = "FacilitySit";
		private const string RmiName_Unsit = "Unsit";
		private const string RmiName_FurnitureLie = "FurnitureLie";
		private const string RmiName_FieldDecoLie = "FieldDecoLie";
		private const string RmiName_FacilityLie = "FacilityLie";
		private const string RmiName_Unlie = "Unlie";
		private const string RmiName_FurniturePlay = "FurniturePlay";
		private const string RmiName_FieldDecoPlay = "FieldDecoPlay";
		private const string RmiName_FacilityPlay = "FacilityPlay";
		private const string RmiName_Unplay = "Unplay";
		private const string RmiName_FurnitureDice = "FurnitureDice";
		private const string RmiName_FieldDecoDice = "FieldDecoDice";
		private const string RmiName_FacilityDice = "FacilityDice";
		private const string RmiName_PondFishing = "PondFishing";
		private const string RmiName_UpdateState = "UpdateState";

		//============================================================================
		// Emotion
		//============================================================================
		private const string RmiName_First = "Emotion";
		/// <summary>
		/// Emotion is the first call and takes ID 1001, the base the later IDs count up from. This
		/// single-host form builds the message, then wraps the host for RmiSend.
		/// </summary>
		public bool Emotion(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			// Each call makes a new Message, so nothing written by an earlier send is carried
			// over, and calls running at the same time never share a buffer.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			// Read from base.core on every call rather than stored, so the message follows
			// whatever mode the core reports at the moment of sending. It is set before anything
			// is written.
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// Written before the payload, the ID sits at the head of the message with the payload
			// bytes after it.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1001;
			__msg.Write(tempRMI);
			// The payload is a ByteArray the caller has already filled. This method adds no fields
			// of its own, so the layout of those bytes is set entirely by the caller.
			Nettention.Proud.Marshaler.Write(__msg, payload);
			// RmiSend takes an array of hosts, so the one host goes into a one-element array. This
			// is the only step that differs from the array overload below.
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// The ID appears twice, inside the message and as an argument, and both must stay
			// 1001. The method returns whatever RmiSend returns.
			return RmiSend(remotes, rmiContext, __msg, RmiName_First, (Nettention.Proud.RmiID)1001);
		}
		/// <summary>
		/// Array form of Emotion. The caller's array is passed to RmiSend as given, with no copy
		/// made here, so one message reaches every listed host through a single RmiSend call.
		/// </summary>
		public bool Emotion(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1001;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, RmiName_First, (Nettention.Proud.RmiID)1001);
		}

		//============================================================================
		// PositionSpawn
		//============================================================================
		public bool PositionSpawn(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// For the nth call in this class the ID is 1000 + n. PositionSpawn is second, so 1000
			// + 2 gives 1002.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1002;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// Unlike Emotion, this passes the constant that matches its own method name.
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_PositionSpawn, (Nettention.Proud.RmiID)1002);
		}
		/// <summary>
		/// Same ID 1002 and name as the single-host form. Each pair must agree on both, so a change
		/// to one overload has to be copied to the other.
		/// </summary>
		public bool PositionSpawn(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1002;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_PositionSpawn, (Nettention.Proud.RmiID)1002);
		}

		//============================================================================
		// PositionMove
		//============================================================================
		public bool PositionMove(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// Third call, so 1000 + 3 = 1003. The cast turns a plain integer into an RmiID;
			// nothing here checks the number against RmiPro.Common.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1003;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			// The only allocation besides the Message. A one-element array keeps this overload on
			// the same RmiSend path as the array form.
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_PositionMove, (Nettention.Proud.RmiID)1003);
		}
		/// <summary>
		/// Array form of PositionMove. It writes the same 1003 ID and payload and skips the
		/// wrapping step.
		/// </summary>
		public bool PositionMove(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1003;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_PositionMove, (Nettention.Proud.RmiID)1003);
		}

		//============================================================================
		// FurnitureSit
		//============================================================================
		public bool FurnitureSit(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// Fourth call, ID 1004. It opens the sit group, where FurnitureSit, FieldDecoSit and
			// FacilitySit (1004 to 1006) are followed by Unsit at 1007.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1004;
			__msg.Write(tempRMI);
			// Marshaler.Write adds the payload after the ID. The caller's ByteArray is the only
			// data this call carries.
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurnitureSit, (Nettention.Proud.RmiID)1004);
		}
		/// <summary>
		/// Array form of FurnitureSit. It keeps ID 1004 and RmiName_FurnitureSit in both places it
		/// passes them.
		/// </summary>
		public bool FurnitureSit(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1004;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurnitureSit, (Nettention.Proud.RmiID)1004);
		}

		//============================================================================
		// FieldDecoSit
		//============================================================================
		public bool FieldDecoSit(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1005, fifth in order. Swapping the order of methods in this file would not
			// renumber them, because each ID is a literal and does not come from the method's
			// position.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1005;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// The name and the ID passed here must match the ID written into the message a few
			// steps above, or the two would describe different calls.
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoSit, (Nettention.Proud.RmiID)1005);
		}
		/// <summary>
		/// Array form of FieldDecoSit, sending the same 1005 message to every host in the array.
		/// </summary>
		public bool FieldDecoSit(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1005;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoSit, (Nettention.Proud.RmiID)1005);
		}

		//============================================================================
		// FacilitySit
		//============================================================================
		public bool FacilitySit(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1006 ends the three sit variants. The same body is repeated for each, with only
			// the number and the name changing.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1006;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilitySit, (Nettention.Proud.RmiID)1006);
		}
		/// <summary>
		/// Array form of FacilitySit, ID 1006.
		/// </summary>
		public bool FacilitySit(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1006;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilitySit, (Nettention.Proud.RmiID)1006);
		}

		//============================================================================
		// Unsit
		//============================================================================
		public bool Unsit(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1007, seventh. Unsit carries a payload like every other call here, so the caller
			// still supplies a ByteArray even when it has nothing to add.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1007;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// RmiName_Unsit and 1007 are passed together. This pair is what RmiSend receives to
			// identify the call.
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_Unsit, (Nettention.Proud.RmiID)1007);
		}
		/// <summary>
		/// Array form of Unsit, ID 1007.
		/// </summary>
		public bool Unsit(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1007;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_Unsit, (Nettention.Proud.RmiID)1007);
		}

		//============================================================================
		// FurnitureLie
		//============================================================================
		public bool FurnitureLie(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// The lie group begins at 1008 and mirrors the sit group: three variants at 1008 to
			// 1010, then Unlie at 1011.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1008;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// The single host has been wrapped by this point, so RmiSend sees the same shape of
			// argument as from the array overload.
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurnitureLie, (Nettention.Proud.RmiID)1008);
		}
		/// <summary>
		/// Array form of FurnitureLie, ID 1008.
		/// </summary>
		public bool FurnitureLie(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1008;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurnitureLie, (Nettention.Proud.RmiID)1008);
		}

		//============================================================================
		// FieldDecoLie
		//============================================================================
		public bool FieldDecoLie(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1009. Worked as 1000 + 9, since FieldDecoLie is the ninth method pair in the
			// file.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1009;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoLie, (Nettention.Proud.RmiID)1009);
		}
		/// <summary>
		/// Array form of FieldDecoLie, ID 1009.
		/// </summary>
		public bool FieldDecoLie(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1009;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoLie, (Nettention.Proud.RmiID)1009);
		}

		//============================================================================
		// FacilityLie
		//============================================================================
		public bool FacilityLie(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1010, the last of the three lie variants.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1010;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilityLie, (Nettention.Proud.RmiID)1010);
		}
		/// <summary>
		/// Array form of FacilityLie, ID 1010.
		/// </summary>
		public bool FacilityLie(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1010;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilityLie, (Nettention.Proud.RmiID)1010);
		}

		//============================================================================
		// Unlie
		//============================================================================
		public bool Unlie(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1011 closes the lie group, as Unsit closed the sit group at 1007.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1011;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_Unlie, (Nettention.Proud.RmiID)1011);
		}
		/// <summary>
		/// Array form of Unlie, ID 1011.
		/// </summary>
		public bool Unlie(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1011;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_Unlie, (Nettention.Proud.RmiID)1011);
		}

		//============================================================================
		// FurniturePlay
		//============================================================================
		public bool FurniturePlay(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// The play group runs 1012 to 1014 for its three variants, with Unplay at 1015,
			// following the same pattern as sit and lie.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1012;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// Only the name constant and the ID literal differ from the neighbouring methods. Both
			// change together when a call is added or renumbered.
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurniturePlay, (Nettention.Proud.RmiID)1012);
		}
		/// <summary>
		/// Array form of FurniturePlay, ID 1012.
		/// </summary>
		public bool FurniturePlay(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1012;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurniturePlay, (Nettention.Proud.RmiID)1012);
		}

		//============================================================================
		// FieldDecoPlay
		//============================================================================
		public bool FieldDecoPlay(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1013, thirteenth in order, so 1000 + 13.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1013;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoPlay, (Nettention.Proud.RmiID)1013);
		}
		/// <summary>
		/// Array form of FieldDecoPlay, ID 1013.
		/// </summary>
		public bool FieldDecoPlay(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1013;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoPlay, (Nettention.Proud.RmiID)1013);
		}

		//============================================================================
		// FacilityPlay
		//============================================================================
		public bool FacilityPlay(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1014, the last play variant.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1014;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilityPlay, (Nettention.Proud.RmiID)1014);
		}
		/// <summary>
		/// Array form of FacilityPlay, ID 1014.
		/// </summary>
		public bool FacilityPlay(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1014;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilityPlay, (Nettention.Proud.RmiID)1014);
		}

		//============================================================================
		// Unplay
		//============================================================================
		public bool Unplay(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1015 closes the play group.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1015;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_Unplay, (Nettention.Proud.RmiID)1015);
		}
		/// <summary>
		/// Array form of Unplay, ID 1015.
		/// </summary>
		public bool Unplay(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1015;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_Unplay, (Nettention.Proud.RmiID)1015);
		}

		//============================================================================
		// FurnitureDice
		//============================================================================
		public bool FurnitureDice(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// The dice calls have no matching undo call. Their three variants take 1016 to 1018
			// back to back.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1016;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// As in every method, the result depends only on RmiSend. This method never reports
			// failure by itself.
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurnitureDice, (Nettention.Proud.RmiID)1016);
		}
		/// <summary>
		/// Array form of FurnitureDice, ID 1016.
		/// </summary>
		public bool FurnitureDice(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1016;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FurnitureDice, (Nettention.Proud.RmiID)1016);
		}

		//============================================================================
		// FieldDecoDice
		//============================================================================
		public bool FieldDecoDice(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1017, seventeenth, so 1000 + 17.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1017;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoDice, (Nettention.Proud.RmiID)1017);
		}
		/// <summary>
		/// Array form of FieldDecoDice, ID 1017.
		/// </summary>
		public bool FieldDecoDice(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1017;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FieldDecoDice, (Nettention.Proud.RmiID)1017);
		}

		//============================================================================
		// FacilityDice
		//============================================================================
		public bool FacilityDice(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1018, the last of the dice variants.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1018;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilityDice, (Nettention.Proud.RmiID)1018);
		}
		/// <summary>
		/// Array form of FacilityDice, ID 1018.
		/// </summary>
		public bool FacilityDice(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1018;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_FacilityDice, (Nettention.Proud.RmiID)1018);
		}

		//============================================================================
		// PondFishing
		//============================================================================
		public bool PondFishing(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1019. This is a standalone call with one variant, so it takes the single ID after
			// the dice group.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1019;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_PondFishing, (Nettention.Proud.RmiID)1019);
		}
		/// <summary>
		/// Array form of PondFishing, ID 1019.
		/// </summary>
		public bool PondFishing(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1019;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_PondFishing, (Nettention.Proud.RmiID)1019);
		}

		//============================================================================
		// UpdateState
		//============================================================================
		public bool UpdateState(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			// ID 1020, the highest number this class writes. A new call added after it would take
			// 1021 under the same counting.
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1020;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_UpdateState, (Nettention.Proud.RmiID)1020);
		}
		/// <summary>
		/// Array form of UpdateState, ID 1020, the last method pair before the ID list override.
		/// </summary>
		public bool UpdateState(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.ByteArray payload)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			__msg.SimplePacketMode = base.core.IsSimplePacketMode();
			Nettention.Proud.RmiID tempRMI = (Nettention.Proud.RmiID)1020;
			__msg.Write(tempRMI);
			Nettention.Proud.Marshaler.Write(__msg, payload);
			return RmiSend(remotes, rmiContext, __msg, Proxy.RmiName_UpdateState, (Nettention.Proud.RmiID)1020);
		}

		/// <summary>
		/// Overrides the base to return the array held in RmiPro.Common instead of building one
		/// from the literals above. That list and the IDs 1001 to 1020 written here must agree for
		/// the IDs reported to match the IDs sent.
		/// </summary>
		public override Nettention.Proud.RmiID[] GetRmiIDList()
		{
			return RmiPro.Common.RmiIDList;
		}
	}
}
