/*
 * Builds a fixed lookup from each integer key 0 through 255 to a GridFloorAttr that pairs a
 * selectedNo with a selectedDir, and hands that lookup to callers. The constructor fills a private
 * dictionary with 256 Add calls, one per key, and nothing else ever writes to it inside the class.
 * FloorAttrList returns that same dictionary object rather than a copy, so every caller reads, and
 * could change, the one per-instance map. The only ordering the code needs is construction before
 * reading, and the constructor already ensures that.
 */
using System.Collections.Generic;
using QuavaRix.Blueprint;

/// <summary>
/// Each GridFloor owns its own copy of the mapping, so two instances built separately hold equal
/// values in distinct dictionaries and distinct GridFloorAttr objects; changing an entry through
/// one instance's property leaves the other untouched.
/// </summary>
public class GridFloor
{
    #region variable
    /// <summary>
    /// Keyed by int, and after construction it holds exactly the contiguous keys 0 to 255. Reading
    /// a key outside that range through the dictionary indexer throws KeyNotFoundException, so
    /// callers with a possibly out-of-range key should use TryGetValue or ContainsKey. Across all
    /// 256 entries selectedNo ranges over 1 to 16, with every value in that range used at least
    /// once, and selectedDir is only ever North, South, East or West.
    /// </summary>
    private Dictionary<int, GridFloorAttr> floorAttrList = new Dictionary<int, GridFloorAttr>();
    #endregion

    #region constructor
	/// <summary>
	/// Populates the dictionary with one Add per key in ascending order. Dictionary.Add throws
	/// ArgumentException on a duplicate key, so adding a line whose key already appears would make
	/// construction itself fail. The order of the Add calls does not affect lookups, only which key
	/// holds which value. Each line creates a new GridFloorAttr, so entries that look identical,
	/// such as keys 0 and 1 (both 1, South), are separate objects, and mutating one does not change
	/// the other.
	/// </summary>
	public GridFloor ()
	{
        // Keys 0 to 7 alternate in pairs: 0, 1, 4 and 5 map to selectedNo 1, while 2, 3, 6 and 7
        // map to selectedNo 4, all facing South. In general key k and key k + 4 share a value
        // within this block. For example, key 2 gives 4 South and key 6 also gives 4 South.
        floorAttrList.Add(0, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(1, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(2, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(3, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(4, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(5, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(6, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(7, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        // Within keys 8 to 15 the pattern repeats every four keys. The pattern is 4 East, 4 East,
        // 5 West, 13 West, so key 10 and key 14 both give 5 West, and key 11 and key 15 both give
        // 13 West.
        floorAttrList.Add(8, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(9, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(10, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.West });
        floorAttrList.Add(11, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.West });
        floorAttrList.Add(12, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(13, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(14, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.West });
        floorAttrList.Add(15, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.West });
        floorAttrList.Add(16, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(17, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(18, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(19, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(20, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(21, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(22, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(23, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        // Keys 24 to 31 are the first place selectedNo 2 appears, and they mix East and West in
        // one block. For example, key 26 gives 12 West while key 27 gives 6 West, so neighbouring
        // keys here can differ in number even when the direction is the same.
        floorAttrList.Add(24, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(25, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(26, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.West });
        floorAttrList.Add(27, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.West });
        floorAttrList.Add(28, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(29, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(30, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.West });
        floorAttrList.Add(31, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.West });
        // Keys 32 to 63 repeat keys 0 to 31 value for value except at one key. Key 39 gives 13
        // North, where key 7 gives 4 South. Editing a value in one of these blocks does not update
        // its counterpart, so a change meant for both must be made in both places.
        floorAttrList.Add(32, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(33, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(34, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(35, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(36, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(37, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(38, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        // This key is the single point where the 32-to-63 block departs from the 0-to-31 block. It
        // holds 13 North instead of the 4 South found at key 7.
        floorAttrList.Add(39, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(40, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(41, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(42, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.West });
        floorAttrList.Add(43, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.West });
        floorAttrList.Add(44, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(45, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(46, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.West });
        floorAttrList.Add(47, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.West });
        floorAttrList.Add(48, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(49, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(50, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(51, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(52, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(53, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(54, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(55, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(56, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(57, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(58, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.West });
        floorAttrList.Add(59, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.West });
        floorAttrList.Add(60, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(61, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(62, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.West });
        floorAttrList.Add(63, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.West });
        // Keys 64 to 127 do not follow the earlier repeating blocks. Directions change almost
        // every pair, for example key 66 gives 2 North but key 67 gives 2 South. Each of these
        // entries has to be read individually rather than inferred from a neighbour.
        floorAttrList.Add(64, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(65, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(66, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.North });
        floorAttrList.Add(67, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(68, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(69, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(70, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(71, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(72, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(73, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(74, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.South });
        floorAttrList.Add(75, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.South });
        floorAttrList.Add(76, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(77, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(78, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.South });
        floorAttrList.Add(79, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.South });
        floorAttrList.Add(80, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(81, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(82, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.North });
        floorAttrList.Add(83, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.North });
        floorAttrList.Add(84, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(85, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(86, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.North });
        floorAttrList.Add(87, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.North });
        floorAttrList.Add(88, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.East });
        floorAttrList.Add(89, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.East });
        // Key 90 is the only key in the whole map whose selectedNo is 3. A search for entries with
        // selectedNo 3 therefore finds exactly this one.
        floorAttrList.Add(90, new GridFloorAttr() { selectedNo = 3, selectedDir = Direction.South });
        floorAttrList.Add(91, new GridFloorAttr() { selectedNo = 16, selectedDir = Direction.East });
        floorAttrList.Add(92, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.East });
        floorAttrList.Add(93, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.East });
        floorAttrList.Add(94, new GridFloorAttr() { selectedNo = 16, selectedDir = Direction.South });
        floorAttrList.Add(95, new GridFloorAttr() { selectedNo = 10, selectedDir = Direction.East });
        floorAttrList.Add(96, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(97, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(98, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(99, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(100, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(101, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(102, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(103, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(104, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(105, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(106, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.South });
        floorAttrList.Add(107, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.South });
        floorAttrList.Add(108, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(109, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(110, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.South });
        floorAttrList.Add(111, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.South });
        floorAttrList.Add(112, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(113, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(114, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.North });
        floorAttrList.Add(115, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.North });
        floorAttrList.Add(116, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(117, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(118, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.North });
        floorAttrList.Add(119, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.North });
        floorAttrList.Add(120, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.East });
        floorAttrList.Add(121, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.East });
        floorAttrList.Add(122, new GridFloorAttr() { selectedNo = 16, selectedDir = Direction.North });
        floorAttrList.Add(123, new GridFloorAttr() { selectedNo = 10, selectedDir = Direction.North });
        floorAttrList.Add(124, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.East });
        floorAttrList.Add(125, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.East });
        floorAttrList.Add(126, new GridFloorAttr() { selectedNo = 15, selectedDir = Direction.South });
        // Key 127 is the only key mapped to selectedNo 11. It faces North while its neighbour key
        // 126 gives 15 South.
        floorAttrList.Add(127, new GridFloorAttr() { selectedNo = 11, selectedDir = Direction.North });
        // Keys 128 to 159 repeat keys 0 to 31 except at four keys, 138, 139, 142 and 143. These
        // face East where keys 10, 11, 14 and 15 face West, while their selectedNo values (5, 13,
        // 5, 13) stay the same.
        floorAttrList.Add(128, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(129, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(130, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(131, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(132, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(133, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(134, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(135, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(136, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(137, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        // One of the four keys in the 128-to-159 block that differ from the 0-to-31 block. Key 138
        // gives 5 East where key 10 gives 5 West.
        floorAttrList.Add(138, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(139, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(140, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(141, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(142, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(143, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(144, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(145, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(146, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(147, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(148, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(149, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(150, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(151, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(152, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(153, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(154, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.West });
        floorAttrList.Add(155, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.West });
        floorAttrList.Add(156, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(157, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(158, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.West });
        floorAttrList.Add(159, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.West });
        // Keys 160 to 191 relate to keys 32 to 63 the same way keys 128 to 159 relate to 0 to 31.
        // Keys 170, 171, 174 and 175 face East instead of West, and key 167 keeps the 13 North
        // that key 39 has. Everything else in the block matches.
        floorAttrList.Add(160, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(161, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(162, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(163, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(164, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(165, new GridFloorAttr() { selectedNo = 1, selectedDir = Direction.South });
        floorAttrList.Add(166, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.South });
        floorAttrList.Add(167, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(168, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(169, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(170, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(171, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(172, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(173, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.East });
        floorAttrList.Add(174, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(175, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(176, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(177, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(178, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(179, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.North });
        floorAttrList.Add(180, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(181, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.West });
        floorAttrList.Add(182, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(183, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.North });
        floorAttrList.Add(184, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(185, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(186, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.West });
        floorAttrList.Add(187, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.West });
        floorAttrList.Add(188, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(189, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.East });
        floorAttrList.Add(190, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.West });
        floorAttrList.Add(191, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.West });
        // Keys 192 to 199 all face North and alternate between selectedNo 4 and 2 in pairs. For
        // example, key 192 gives 4 North and key 194 gives 2 North. This differs from keys 64 to
        // 71, where some of the 2 entries face South.
        floorAttrList.Add(192, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(193, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(194, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.North });
        floorAttrList.Add(195, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.North });
        floorAttrList.Add(196, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(197, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(198, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.North });
        floorAttrList.Add(199, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.North });
        floorAttrList.Add(200, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(201, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(202, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.South });
        floorAttrList.Add(203, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.South });
        floorAttrList.Add(204, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(205, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.South });
        floorAttrList.Add(206, new GridFloorAttr() { selectedNo = 12, selectedDir = Direction.South });
        floorAttrList.Add(207, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.South });
        // From here through key 255 the values again vary key by key, with selectedNo as high as
        // 16. For example, key 218 gives 16 West while key 219 gives 15 East, so this stretch must
        // also be read entry by entry.
        floorAttrList.Add(208, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(209, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(210, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.North });
        floorAttrList.Add(211, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.North });
        floorAttrList.Add(212, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(213, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(214, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.North });
        floorAttrList.Add(215, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.North });
        floorAttrList.Add(216, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.East });
        floorAttrList.Add(217, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.East });
        floorAttrList.Add(218, new GridFloorAttr() { selectedNo = 16, selectedDir = Direction.West });
        floorAttrList.Add(219, new GridFloorAttr() { selectedNo = 15, selectedDir = Direction.East });
        floorAttrList.Add(220, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.East });
        floorAttrList.Add(221, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.East });
        floorAttrList.Add(222, new GridFloorAttr() { selectedNo = 10, selectedDir = Direction.South });
        floorAttrList.Add(223, new GridFloorAttr() { selectedNo = 9, selectedDir = Direction.South });
        floorAttrList.Add(224, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(225, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(226, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(227, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(228, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(229, new GridFloorAttr() { selectedNo = 4, selectedDir = Direction.North });
        floorAttrList.Add(230, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(231, new GridFloorAttr() { selectedNo = 2, selectedDir = Direction.South });
        floorAttrList.Add(232, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(233, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(234, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.South });
        floorAttrList.Add(235, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.South });
        floorAttrList.Add(236, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(237, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.South });
        floorAttrList.Add(238, new GridFloorAttr() { selectedNo = 6, selectedDir = Direction.South });
        floorAttrList.Add(239, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.South });
        floorAttrList.Add(240, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(241, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(242, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.North });
        floorAttrList.Add(243, new GridFloorAttr() { selectedNo = 8, selectedDir = Direction.North });
        floorAttrList.Add(244, new GridFloorAttr() { selectedNo = 13, selectedDir = Direction.East });
        floorAttrList.Add(245, new GridFloorAttr() { selectedNo = 5, selectedDir = Direction.East });
        floorAttrList.Add(246, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.North });
        floorAttrList.Add(247, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.North });
        floorAttrList.Add(248, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.East });
        floorAttrList.Add(249, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.East });
        floorAttrList.Add(250, new GridFloorAttr() { selectedNo = 10, selectedDir = Direction.West });
        floorAttrList.Add(251, new GridFloorAttr() { selectedNo = 9, selectedDir = Direction.North });
        floorAttrList.Add(252, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.East });
        floorAttrList.Add(253, new GridFloorAttr() { selectedNo = 7, selectedDir = Direction.East });
        floorAttrList.Add(254, new GridFloorAttr() { selectedNo = 9, selectedDir = Direction.West });
        // Key 255 is the last key and the only one mapped to selectedNo 14. Together with key 0 it
        // bounds the key range, so the map has no gaps between 0 and 255.
        floorAttrList.Add(255, new GridFloorAttr() { selectedNo = 14, selectedDir = Direction.North });
	}
    #endregion

    #region property
    /// <summary>
    /// Exposes the dictionary built by the constructor. There is only a getter, so callers cannot
    /// replace the dictionary. They can still add, remove or change entries through it, because
    /// Dictionary is a reference type and the getter returns the live object.
    /// </summary>
    public Dictionary<int, GridFloorAttr> FloorAttrList
    {
        get
        {
            // Returns the same instance on every call without copying. Changes made by one caller
            // are seen by every later caller of this GridFloor, including changes that break the
            // 0-to-255 key range that lookups elsewhere may rely on.
            return floorAttrList;
        }
    }
    #endregion
}
