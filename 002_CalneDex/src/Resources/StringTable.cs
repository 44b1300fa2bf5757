/*
 * Serves a fixed set of texts by number from one shared UTF-8 byte buffer, decoding each text
 * lazily into a parallel string cache. Each numbered accessor checks its own cache slot. Only when
 * that slot is null does it call Decode with the slot index and the byte offset and byte length of
 * its slice. Decode converts those bytes, stores the string in the slot and returns it. Both
 * static arrays must be assigned before the first accessor runs, because nothing here creates
 * them. The slices follow one another without gaps or overlaps from byte 0 to byte 5132, and the
 * cache needs 375 slots, indices 0 to 374.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Resources
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial class StringTable
    {
        /// <summary>
        /// Shared source bytes for every accessor; this class only reads them and never writes
        /// them. The array must hold at least 5132 bytes, because the last slice, used by Str374,
        /// starts at 5106 and runs 26 bytes. If the array is shorter, accessors whose slices pass
        /// its end throw ArgumentOutOfRangeException from GetString, while accessors whose slices
        /// lie inside it still work.
        /// </summary>
        internal static byte[] Utf8Data;
        /// <summary>
        /// Cache of decoded texts, indexed by the number in each accessor's name. A null slot means
        /// not yet decoded. Any non-null string, including an empty one, counts as decoded and is
        /// returned as it is. The array needs at least 375 slots; a shorter one throws
        /// IndexOutOfRangeException on the first read of a missing slot. If other code writes a
        /// string into a slot, the accessor returns that string from then on and never reads the
        /// buffer bytes for that slot.
        /// </summary>
        internal static string[] Entries;

        /// <summary>
        /// Decodes one slice of Utf8Data and records it in the cache slot given by index. The
        /// index, offset and length are used exactly as passed, with no checks here. A mismatch
        /// between them therefore shows up only as the wrong text in a slot or as an exception
        /// raised inside the framework. Offset and length count bytes, not characters.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            // GetString reads exactly length bytes starting at offset. Encoding.UTF8 puts U+FFFD
            // in place of byte sequences that are not valid UTF-8 instead of throwing, so a slice
            // edge that cuts a multi-byte character gives a replacement character rather than an
            // error. A null buffer throws ArgumentNullException, and offset plus length past the
            // end throws ArgumentOutOfRangeException; in both cases nothing is stored, so the next
            // call tries again. The result can be shorter than length: a 15-byte slice holding
            // some two-byte characters gives fewer than 15 characters.
            string value = Encoding.UTF8.GetString(Utf8Data, offset, length);
            // Storing before returning is what lets later calls skip decoding: each accessor tests
            // this same slot with ?? and returns it directly once it is non-null. Two threads
            // calling the same accessor at once may both find the slot null, both decode and both
            // write. Each writes a string with the same content, and whichever write comes last
            // stays in the slot.
            Entries[index] = value;
            // Returns the same instance that was just stored, so the first caller gets the object
            // that later callers read from the cache.
            return value;
        }

        /// <summary>
        /// Every accessor below has this shape and differs only in the slot index and in the offset
        /// and length of its slice. The index read from Entries must equal the index passed to
        /// Decode. If the two differed, this accessor would never fill the slot it checks, so it
        /// would decode on every call, and it would overwrite the slot of another accessor.
        /// </summary>
        public static string Str0()
        {
            // On the first call Entries[0] is null, so Decode(0, 0, 15) turns bytes 0 through 14
            // into a string and stores it in slot 0. Any later call finds slot 0 non-null and
            // returns it without touching Utf8Data.
            return Entries[0] ?? Decode(0, 0, 15);
        }

        public static string Str1()
        {
            // The slice starts at 15 because Str0 covers bytes 0 to 14 (offset 0, length 15).
            // Throughout this class each offset equals the previous offset plus the previous
            // length.
            return Entries[1] ?? Decode(1, 15, 15);
        }

        public static string Str2()
        {
            // The 46 bytes from offset 30 end at byte 75, so the next slice begins at 76.
            return Entries[2] ?? Decode(2, 30, 46);
        }

        public static string Str3()
        {
            // A zero length is allowed. GetString with count 0 returns an empty string without
            // reading any byte, and that empty string is non-null, so slot 3 is filled on the
            // first call and reused afterward. The offset 76 must still not exceed the buffer
            // length, or the call throws.
            return Entries[3] ?? Decode(3, 76, 0);
        }

        public static string Str4()
        {
            // This slice also starts at 76, because the slice before it takes no bytes. It covers
            // bytes 76 and 77, and Str5 picks up at 78.
            return Entries[4] ?? Decode(4, 76, 2);
        }

        public static string Str5()
        {
            return Entries[5] ?? Decode(5, 78, 2);
        }

        public static string Str6()
        {
            return Entries[6] ?? Decode(6, 80, 6);
        }

        public static string Str7()
        {
            return Entries[7] ?? Decode(7, 86, 10);
        }

        public static string Str8()
        {
            return Entries[8] ?? Decode(8, 96, 13);
        }

        public static string Str9()
        {
            return Entries[9] ?? Decode(9, 109, 23);
        }

        public static string Str10()
        {
            return Entries[10] ?? Decode(10, 132, 25);
        }

        public static string Str11()
        {
            return Entries[11] ?? Decode(11, 157, 8);
        }

        public static string Str12()
        {
            return Entries[12] ?? Decode(12, 165, 29);
        }

        public static string Str13()
        {
            return Entries[13] ?? Decode(13, 194, 26);
        }

        public static string Str14()
        {
            return Entries[14] ?? Decode(14, 220, 37);
        }

        public static string Str15()
        {
            return Entries[15] ?? Decode(15, 257, 31);
        }

        public static string Str16()
        {
            return Entries[16] ?? Decode(16, 288, 4);
        }

        public static string Str17()
        {
            return Entries[17] ?? Decode(17, 292, 33);
        }

        public static string Str18()
        {
            return Entries[18] ?? Decode(18, 325, 37);
        }

        public static string Str19()
        {
            // The 58 bytes from 362 end at 419, so Str20 starts at 420. Str20 spans 59 bytes, the
            // longest slice in the table, and ends at 478, so Str21 begins at 479.
            return Entries[19] ?? Decode(19, 362, 58);
        }

        public static string Str20()
        {
            return Entries[20] ?? Decode(20, 420, 59);
        }

        public static string Str21()
        {
            return Entries[21] ?? Decode(21, 479, 30);
        }

        public static string Str22()
        {
            return Entries[22] ?? Decode(22, 509, 23);
        }

        public static string Str23()
        {
            return Entries[23] ?? Decode(23, 532, 31);
        }

        public static string Str24()
        {
            return Entries[24] ?? Decode(24, 563, 38);
        }

        public static string Str25()
        {
            return Entries[25] ?? Decode(25, 601, 32);
        }

        public static string Str26()
        {
            return Entries[26] ?? Decode(26, 633, 37);
        }

        public static string Str27()
        {
            return Entries[27] ?? Decode(27, 670, 26);
        }

        public static string Str28()
        {
            return Entries[28] ?? Decode(28, 696, 27);
        }

        public static string Str29()
        {
            // Str29 through Str42 all take 36 bytes, so their offsets step by 36: 723, 759, 795
            // and so on up to 1191. Fourteen such slices use 504 bytes, and 723 plus 504 gives
            // 1227, where Str43 starts.
            return Entries[29] ?? Decode(29, 723, 36);
        }

        public static string Str30()
        {
            return Entries[30] ?? Decode(30, 759, 36);
        }

        public static string Str31()
        {
            return Entries[31] ?? Decode(31, 795, 36);
        }

        public static string Str32()
        {
            return Entries[32] ?? Decode(32, 831, 36);
        }

        public static string Str33()
        {
            return Entries[33] ?? Decode(33, 867, 36);
        }

        public static string Str34()
        {
            return Entries[34] ?? Decode(34, 903, 36);
        }

        public static string Str35()
        {
            return Entries[35] ?? Decode(35, 939, 36);
        }

        public static string Str36()
        {
            return Entries[36] ?? Decode(36, 975, 36);
        }

        public static string Str37()
        {
            return Entries[37] ?? Decode(37, 1011, 36);
        }

        public static string Str38()
        {
            return Entries[38] ?? Decode(38, 1047, 36);
        }

        public static string Str39()
        {
            return Entries[39] ?? Decode(39, 1083, 36);
        }

        public static string Str40()
        {
            return Entries[40] ?? Decode(40, 1119, 36);
        }

        public static string Str41()
        {
            return Entries[41] ?? Decode(41, 1155, 36);
        }

        public static string Str42()
        {
            return Entries[42] ?? Decode(42, 1191, 36);
        }

        public static string Str43()
        {
            // The run of 36-byte slices ends just before this one: Str42 at 1191 plus 36 gives
            // 1227. This slice is 8 bytes long and ends at 1234, which puts Str44 at 1235.
            return Entries[43] ?? Decode(43, 1227, 8);
        }

        public static string Str44()
        {
            return Entries[44] ?? Decode(44, 1235, 9);
        }

        public static string Str45()
        {
            return Entries[45] ?? Decode(45, 1244, 4);
        }

        public static string Str46()
        {
            return Entries[46] ?? Decode(46, 1248, 8);
        }

        public static string Str47()
        {
            return Entries[47] ?? Decode(47, 1256, 4);
        }

        public static string Str48()
        {
            return Entries[48] ?? Decode(48, 1260, 7);
        }

        public static string Str49()
        {
            return Entries[49] ?? Decode(49, 1267, 6);
        }

        public static string Str50()
        {
            return Entries[50] ?? Decode(50, 1273, 9);
        }

        public static string Str51()
        {
            return Entries[51] ?? Decode(51, 1282, 15);
        }

        public static string Str52()
        {
            return Entries[52] ?? Decode(52, 1297, 11);
        }

        public static string Str53()
        {
            return Entries[53] ?? Decode(53, 1308, 8);
        }

        public static string Str54()
        {
            return Entries[54] ?? Decode(54, 1316, 4);
        }

        public static string Str55()
        {
            return Entries[55] ?? Decode(55, 1320, 6);
        }

        public static string Str56()
        {
            return Entries[56] ?? Decode(56, 1326, 5);
        }

        public static string Str57()
        {
            return Entries[57] ?? Decode(57, 1331, 16);
        }

        public static string Str58()
        {
            return Entries[58] ?? Decode(58, 1347, 16);
        }

        public static string Str59()
        {
            return Entries[59] ?? Decode(59, 1363, 20);
        }

        public static string Str60()
        {
            // A one-byte slice decodes to a real character only when that byte is a complete UTF-8
            // sequence, that is, a value below 0x80. A lone lead or continuation byte comes back
            // as U+FFFD. Str61 follows at 1384 with the same length, and Str62 starts at 1385.
            return Entries[60] ?? Decode(60, 1383, 1);
        }

        public static string Str61()
        {
            return Entries[61] ?? Decode(61, 1384, 1);
        }

        public static string Str62()
        {
            return Entries[62] ?? Decode(62, 1385, 7);
        }

        public static string Str63()
        {
            return Entries[63] ?? Decode(63, 1392, 8);
        }

        public static string Str64()
        {
            return Entries[64] ?? Decode(64, 1400, 7);
        }

        public static string Str65()
        {
            return Entries[65] ?? Decode(65, 1407, 22);
        }

        public static string Str66()
        {
            return Entries[66] ?? Decode(66, 1429, 7);
        }

        public static string Str67()
        {
            return Entries[67] ?? Decode(67, 1436, 7);
        }

        public static string Str68()
        {
            return Entries[68] ?? Decode(68, 1443, 16);
        }

        public static string Str69()
        {
            return Entries[69] ?? Decode(69, 1459, 4);
        }

        public static string Str70()
        {
            return Entries[70] ?? Decode(70, 1463, 5);
        }

        public static string Str71()
        {
            return Entries[71] ?? Decode(71, 1468, 12);
        }

        public static string Str72()
        {
            return Entries[72] ?? Decode(72, 1480, 3);
        }

        public static string Str73()
        {
            return Entries[73] ?? Decode(73, 1483, 6);
        }

        public static string Str74()
        {
            // 14 bytes from 1489 end at 1502, and Str75 then takes 15 bytes from 1503, which
            // places Str76 at 1518.
            return Entries[74] ?? Decode(74, 1489, 14);
        }

        public static string Str75()
        {
            return Entries[75] ?? Decode(75, 1503, 15);
        }

        public static string Str76()
        {
            return Entries[76] ?? Decode(76, 1518, 4);
        }

        public static string Str77()
        {
            return Entries[77] ?? Decode(77, 1522, 7);
        }

        public static string Str78()
        {
            return Entries[78] ?? Decode(78, 1529, 8);
        }

        public static string Str79()
        {
            return Entries[79] ?? Decode(79, 1537, 10);
        }

        public static string Str80()
        {
            return Entries[80] ?? Decode(80, 1547, 8);
        }

        public static string Str81()
        {
            return Entries[81] ?? Decode(81, 1555, 13);
        }

        public static string Str82()
        {
            return Entries[82] ?? Decode(82, 1568, 13);
        }

        public static string Str83()
        {
            return Entries[83] ?? Decode(83, 1581, 12);
        }

        public static string Str84()
        {
            return Entries[84] ?? Decode(84, 1593, 11);
        }

        public static string Str85()
        {
            return Entries[85] ?? Decode(85, 1604, 9);
        }

        public static string Str86()
        {
            return Entries[86] ?? Decode(86, 1613, 8);
        }

        public static string Str87()
        {
            return Entries[87] ?? Decode(87, 1621, 8);
        }

        public static string Str88()
        {
            return Entries[88] ?? Decode(88, 1629, 7);
        }

        public static string Str89()
        {
            return Entries[89] ?? Decode(89, 1636, 8);
        }

        public static string Str90()
        {
            return Entries[90] ?? Decode(90, 1644, 12);
        }

        public static string Str91()
        {
            return Entries[91] ?? Decode(91, 1656, 10);
        }

        public static string Str92()
        {
            return Entries[92] ?? Decode(92, 1666, 9);
        }

        public static string Str93()
        {
            return Entries[93] ?? Decode(93, 1675, 10);
        }

        public static string Str94()
        {
            return Entries[94] ?? Decode(94, 1685, 8);
        }

        public static string Str95()
        {
            return Entries[95] ?? Decode(95, 1693, 8);
        }

        public static string Str96()
        {
            return Entries[96] ?? Decode(96, 1701, 7);
        }

        public static string Str97()
        {
            return Entries[97] ?? Decode(97, 1708, 12);
        }

        public static string Str98()
        {
            return Entries[98] ?? Decode(98, 1720, 10);
        }

        public static string Str99()
        {
            return Entries[99] ?? Decode(99, 1730, 12);
        }

        public static string Str100()
        {
            // Str100 and Str101 are both 13 bytes, at 1742 and 1755. Equal lengths say nothing
            // about equal texts, because each slot decodes its own bytes, and Str102 starts at
            // 1768.
            return Entries[100] ?? Decode(100, 1742, 13);
        }

        public static string Str101()
        {
            return Entries[101] ?? Decode(101, 1755, 13);
        }

        public static string Str102()
        {
            return Entries[102] ?? Decode(102, 1768, 9);
        }

        public static string Str103()
        {
            return Entries[103] ?? Decode(103, 1777, 5);
        }

        public static string Str104()
        {
            return Entries[104] ?? Decode(104, 1782, 4);
        }

        public static string Str105()
        {
            return Entries[105] ?? Decode(105, 1786, 7);
        }

        public static string Str106()
        {
            return Entries[106] ?? Decode(106, 1793, 5);
        }

        public static string Str107()
        {
            return Entries[107] ?? Decode(107, 1798, 7);
        }

        public static string Str108()
        {
            return Entries[108] ?? Decode(108, 1805, 10);
        }

        public static string Str109()
        {
            return Entries[109] ?? Decode(109, 1815, 7);
        }

        public static string Str110()
        {
            return Entries[110] ?? Decode(110, 1822, 5);
        }

        public static string Str111()
        {
            return Entries[111] ?? Decode(111, 1827, 4);
        }

        public static string Str112()
        {
            return Entries[112] ?? Decode(112, 1831, 13);
        }

        public static string Str113()
        {
            // Another one-byte slice, at byte 1844. The single-byte rule that applies to Str60 and
            // Str61 holds here too, and Str114 starts at 1845.
            return Entries[113] ?? Decode(113, 1844, 1);
        }

        public static string Str114()
        {
            return Entries[114] ?? Decode(114, 1845, 3);
        }

        public static string Str115()
        {
            return Entries[115] ?? Decode(115, 1848, 3);
        }

        public static string Str116()
        {
            return Entries[116] ?? Decode(116, 1851, 9);
        }

        public static string Str117()
        {
            return Entries[117] ?? Decode(117, 1860, 16);
        }

        public static string Str118()
        {
            return Entries[118] ?? Decode(118, 1876, 9);
        }

        public static string Str119()
        {
            return Entries[119] ?? Decode(119, 1885, 6);
        }

        public static string Str120()
        {
            return Entries[120] ?? Decode(120, 1891, 7);
        }

        public static string Str121()
        {
            return Entries[121] ?? Decode(121, 1898, 9);
        }

        public static string Str122()
        {
            return Entries[122] ?? Decode(122, 1907, 5);
        }

        public static string Str123()
        {
            return Entries[123] ?? Decode(123, 1912, 14);
        }

        public static string Str124()
        {
            return Entries[124] ?? Decode(124, 1926, 9);
        }

        public static string Str125()
        {
            return Entries[125] ?? Decode(125, 1935, 16);
        }

        public static string Str126()
        {
            return Entries[126] ?? Decode(126, 1951, 6);
        }

        public static string Str127()
        {
            return Entries[127] ?? Decode(127, 1957, 7);
        }

        public static string Str128()
        {
            // From Str128 to Str133 the lengths alternate between 6 and 7. The offsets therefore
            // go 1964, 1970, 1977, 1983, 1990 and 1996, and Str134 begins at 2003.
            return Entries[128] ?? Decode(128, 1964, 6);
        }

        public static string Str129()
        {
            return Entries[129] ?? Decode(129, 1970, 7);
        }

        public static string Str130()
        {
            return Entries[130] ?? Decode(130, 1977, 6);
        }

        public static string Str131()
        {
            return Entries[131] ?? Decode(131, 1983, 7);
        }

        public static string Str132()
        {
            return Entries[132] ?? Decode(132, 1990, 6);
        }

        public static string Str133()
        {
            return Entries[133] ?? Decode(133, 1996, 7);
        }

        public static string Str134()
        {
            return Entries[134] ?? Decode(134, 2003, 13);
        }

        public static string Str135()
        {
            return Entries[135] ?? Decode(135, 2016, 4);
        }

        public static string Str136()
        {
            return Entries[136] ?? Decode(136, 2020, 19);
        }

        public static string Str137()
        {
            // Str137, Str138 and Str139 are 15 bytes each, at 2039, 2054 and 2069, which puts
            // Str140 at 2084.
            return Entries[137] ?? Decode(137, 2039, 15);
        }

        public static string Str138()
        {
            return Entries[138] ?? Decode(138, 2054, 15);
        }

        public static string Str139()
        {
            return Entries[139] ?? Decode(139, 2069, 15);
        }

        public static string Str140()
        {
            return Entries[140] ?? Decode(140, 2084, 18);
        }

        public static string Str141()
        {
            return Entries[141] ?? Decode(141, 2102, 14);
        }

        public static string Str142()
        {
            return Entries[142] ?? Decode(142, 2116, 21);
        }

        public static string Str143()
        {
            return Entries[143] ?? Decode(143, 2137, 16);
        }

        public static string Str144()
        {
            return Entries[144] ?? Decode(144, 2153, 17);
        }

        public static string Str145()
        {
            return Entries[145] ?? Decode(145, 2170, 16);
        }

        public static string Str146()
        {
            // 25 bytes from 2186 end at 2210, which places Str147 at 2211.
            return Entries[146] ?? Decode(146, 2186, 25);
        }

        public static string Str147()
        {
            return Entries[147] ?? Decode(147, 2211, 10);
        }

        public static string Str148()
        {
            return Entries[148] ?? Decode(148, 2221, 17);
        }

        public static string Str149()
        {
            return Entries[149] ?? Decode(149, 2238, 10);
        }

        public static string Str150()
        {
            return Entries[150] ?? Decode(150, 2248, 11);
        }

        public static string Str151()
        {
            return Entries[151] ?? Decode(151, 2259, 11);
        }

        public static string Str152()
        {
            return Entries[152] ?? Decode(152, 2270, 18);
        }

        public static string Str153()
        {
            return Entries[153] ?? Decode(153, 2288, 11);
        }

        public static string Str154()
        {
            return Entries[154] ?? Decode(154, 2299, 17);
        }

        public static string Str155()
        {
            return Entries[155] ?? Decode(155, 2316, 16);
        }

        public static string Str156()
        {
            return Entries[156] ?? Decode(156, 2332, 23);
        }

        public static string Str157()
        {
            return Entries[157] ?? Decode(157, 2355, 16);
        }

        public static string Str158()
        {
            return Entries[158] ?? Decode(158, 2371, 22);
        }

        public static string Str159()
        {
            return Entries[159] ?? Decode(159, 2393, 19);
        }

        public static string Str160()
        {
            // At 30 bytes this slice runs from 2412 to 2441, and Str161 begins at 2442.
            return Entries[160] ?? Decode(160, 2412, 30);
        }

        public static string Str161()
        {
            return Entries[161] ?? Decode(161, 2442, 19);
        }

        public static string Str162()
        {
            return Entries[162] ?? Decode(162, 2461, 29);
        }

        public static string Str163()
        {
            // From here to Str176 the lengths alternate between 9 and 21, so each pair moves the
            // offset on by 30: 2490, 2520, 2550 and so on for the odd-numbered accessors. Seven
            // pairs cover 210 bytes, and 2490 plus 210 is 2700, where Str177 starts.
            return Entries[163] ?? Decode(163, 2490, 9);
        }

        public static string Str164()
        {
            return Entries[164] ?? Decode(164, 2499, 21);
        }

        public static string Str165()
        {
            return Entries[165] ?? Decode(165, 2520, 9);
        }

        public static string Str166()
        {
            return Entries[166] ?? Decode(166, 2529, 21);
        }

        public static string Str167()
        {
            return Entries[167] ?? Decode(167, 2550, 9);
        }

        public static string Str168()
        {
            return Entries[168] ?? Decode(168, 2559, 21);
        }

        public static string Str169()
        {
            return Entries[169] ?? Decode(169, 2580, 9);
        }

        public static string Str170()
        {
            return Entries[170] ?? Decode(170, 2589, 21);
        }

        public static string Str171()
        {
            return Entries[171] ?? Decode(171, 2610, 9);
        }

        public static string Str172()
        {
            return Entries[172] ?? Decode(172, 2619, 21);
        }

        public static string Str173()
        {
            return Entries[173] ?? Decode(173, 2640, 9);
        }

        public static string Str174()
        {
            return Entries[174] ?? Decode(174, 2649, 21);
        }

        public static string Str175()
        {
            return Entries[175] ?? Decode(175, 2670, 9);
        }

        public static string Str176()
        {
            return Entries[176] ?? Decode(176, 2679, 21);
        }

        public static string Str177()
        {
            // This slice follows the alternating run: Str176 at 2679 plus 21 gives 2700.
            return Entries[177] ?? Decode(177, 2700, 18);
        }

        public static string Str178()
        {
            return Entries[178] ?? Decode(178, 2718, 7);
        }

        public static string Str179()
        {
            return Entries[179] ?? Decode(179, 2725, 20);
        }

        public static string Str180()
        {
            return Entries[180] ?? Decode(180, 2745, 6);
        }

        public static string Str181()
        {
            return Entries[181] ?? Decode(181, 2751, 7);
        }

        public static string Str182()
        {
            // Str182 to Str184 take 18, 27 and 6 bytes, 51 in all, covering 2758 to 2808. Str185
            // and Str186 repeat the lengths 18 and 27 at 2809 and 2827.
            return Entries[182] ?? Decode(182, 2758, 18);
        }

        public static string Str183()
        {
            return Entries[183] ?? Decode(183, 2776, 27);
        }

        public static string Str184()
        {
            return Entries[184] ?? Decode(184, 2803, 6);
        }

        public static string Str185()
        {
            return Entries[185] ?? Decode(185, 2809, 18);
        }

        public static string Str186()
        {
            return Entries[186] ?? Decode(186, 2827, 27);
        }

        public static string Str187()
        {
            return Entries[187] ?? Decode(187, 2854, 24);
        }

        public static string Str188()
        {
            return Entries[188] ?? Decode(188, 2878, 23);
        }

        public static string Str189()
        {
            return Entries[189] ?? Decode(189, 2901, 29);
        }

        public static string Str190()
        {
            return Entries[190] ?? Decode(190, 2930, 3);
        }

        public static string Str191()
        {
            return Entries[191] ?? Decode(191, 2933, 7);
        }

        public static string Str192()
        {
            return Entries[192] ?? Decode(192, 2940, 5);
        }

        public static string Str193()
        {
            return Entries[193] ?? Decode(193, 2945, 12);
        }

        public static string Str194()
        {
            return Entries[194] ?? Decode(194, 2957, 4);
        }

        public static string Str195()
        {
            return Entries[195] ?? Decode(195, 2961, 13);
        }

        public static string Str196()
        {
            return Entries[196] ?? Decode(196, 2974, 3);
        }

        public static string Str197()
        {
            return Entries[197] ?? Decode(197, 2977, 10);
        }

        public static string Str198()
        {
            return Entries[198] ?? Decode(198, 2987, 20);
        }

        public static string Str199()
        {
            return Entries[199] ?? Decode(199, 3007, 5);
        }

        public static string Str200()
        {
            return Entries[200] ?? Decode(200, 3012, 7);
        }

        public static string Str201()
        {
            // 31 bytes from 3019 end at 3049. Str202, Str203 and Str204 then take 8 bytes each, at
            // 3050, 3058 and 3066.
            return Entries[201] ?? Decode(201, 3019, 31);
        }

        public static string Str202()
        {
            return Entries[202] ?? Decode(202, 3050, 8);
        }

        public static string Str203()
        {
            return Entries[203] ?? Decode(203, 3058, 8);
        }

        public static string Str204()
        {
            return Entries[204] ?? Decode(204, 3066, 8);
        }

        public static string Str205()
        {
            return Entries[205] ?? Decode(205, 3074, 9);
        }

        public static string Str206()
        {
            return Entries[206] ?? Decode(206, 3083, 28);
        }

        public static string Str207()
        {
            return Entries[207] ?? Decode(207, 3111, 8);
        }

        public static string Str208()
        {
            return Entries[208] ?? Decode(208, 3119, 12);
        }

        public static string Str209()
        {
            return Entries[209] ?? Decode(209, 3131, 25);
        }

        public static string Str210()
        {
            return Entries[210] ?? Decode(210, 3156, 10);
        }

        public static string Str211()
        {
            return Entries[211] ?? Decode(211, 3166, 8);
        }

        public static string Str212()
        {
            return Entries[212] ?? Decode(212, 3174, 3);
        }

        public static string Str213()
        {
            return Entries[213] ?? Decode(213, 3177, 7);
        }

        public static string Str214()
        {
            return Entries[214] ?? Decode(214, 3184, 8);
        }

        public static string Str215()
        {
            return Entries[215] ?? Decode(215, 3192, 21);
        }

        public static string Str216()
        {
            // Two bytes from 3213, ending at 3214. The result has at most two characters, since
            // each character takes at least one byte, and Str217 starts at 3215.
            return Entries[216] ?? Decode(216, 3213, 2);
        }

        public static string Str217()
        {
            return Entries[217] ?? Decode(217, 3215, 4);
        }

        public static string Str218()
        {
            return Entries[218] ?? Decode(218, 3219, 9);
        }

        public static string Str219()
        {
            return Entries[219] ?? Decode(219, 3228, 3);
        }

        public static string Str220()
        {
            return Entries[220] ?? Decode(220, 3231, 8);
        }

        public static string Str221()
        {
            return Entries[221] ?? Decode(221, 3239, 7);
        }

        public static string Str222()
        {
            return Entries[222] ?? Decode(222, 3246, 17);
        }

        public static string Str223()
        {
            return Entries[223] ?? Decode(223, 3263, 4);
        }

        public static string Str224()
        {
            return Entries[224] ?? Decode(224, 3267, 9);
        }

        public static string Str225()
        {
            return Entries[225] ?? Decode(225, 3276, 4);
        }

        public static string Str226()
        {
            return Entries[226] ?? Decode(226, 3280, 13);
        }

        public static string Str227()
        {
            return Entries[227] ?? Decode(227, 3293, 5);
        }

        public static string Str228()
        {
            return Entries[228] ?? Decode(228, 3298, 5);
        }

        public static string Str229()
        {
            return Entries[229] ?? Decode(229, 3303, 3);
        }

        public static string Str230()
        {
            // Str229 and Str230 are both 3 bytes, at 3303 and 3306. A three-byte slice gives one
            // to three characters, depending on how many of its bytes each UTF-8 sequence uses.
            return Entries[230] ?? Decode(230, 3306, 3);
        }

        public static string Str231()
        {
            return Entries[231] ?? Decode(231, 3309, 9);
        }

        public static string Str232()
        {
            return Entries[232] ?? Decode(232, 3318, 24);
        }

        public static string Str233()
        {
            return Entries[233] ?? Decode(233, 3342, 9);
        }

        public static string Str234()
        {
            return Entries[234] ?? Decode(234, 3351, 16);
        }

        public static string Str235()
        {
            return Entries[235] ?? Decode(235, 3367, 4);
        }

        public static string Str236()
        {
            return Entries[236] ?? Decode(236, 3371, 5);
        }

        public static string Str237()
        {
            return Entries[237] ?? Decode(237, 3376, 8);
        }

        public static string Str238()
        {
            return Entries[238] ?? Decode(238, 3384, 10);
        }

        public static string Str239()
        {
            return Entries[239] ?? Decode(239, 3394, 12);
        }

        public static string Str240()
        {
            return Entries[240] ?? Decode(240, 3406, 17);
        }

        public static string Str241()
        {
            return Entries[241] ?? Decode(241, 3423, 13);
        }

        public static string Str242()
        {
            return Entries[242] ?? Decode(242, 3436, 13);
        }

        public static string Str243()
        {
            return Entries[243] ?? Decode(243, 3449, 5);
        }

        public static string Str244()
        {
            return Entries[244] ?? Decode(244, 3454, 10);
        }

        public static string Str245()
        {
            return Entries[245] ?? Decode(245, 3464, 11);
        }

        public static string Str246()
        {
            return Entries[246] ?? Decode(246, 3475, 16);
        }

        public static string Str247()
        {
            return Entries[247] ?? Decode(247, 3491, 12);
        }

        public static string Str248()
        {
            return Entries[248] ?? Decode(248, 3503, 12);
        }

        public static string Str249()
        {
            return Entries[249] ?? Decode(249, 3515, 19);
        }

        public static string Str250()
        {
            return Entries[250] ?? Decode(250, 3534, 24);
        }

        public static string Str251()
        {
            return Entries[251] ?? Decode(251, 3558, 20);
        }

        public static string Str252()
        {
            // Str251 and Str252 are both 20 bytes, at 3558 and 3578, so Str253 starts at 3598.
            return Entries[252] ?? Decode(252, 3578, 20);
        }

        public static string Str253()
        {
            return Entries[253] ?? Decode(253, 3598, 8);
        }

        public static string Str254()
        {
            return Entries[254] ?? Decode(254, 3606, 5);
        }

        public static string Str255()
        {
            return Entries[255] ?? Decode(255, 3611, 10);
        }

        public static string Str256()
        {
            return Entries[256] ?? Decode(256, 3621, 6);
        }

        public static string Str257()
        {
            return Entries[257] ?? Decode(257, 3627, 9);
        }

        public static string Str258()
        {
            return Entries[258] ?? Decode(258, 3636, 12);
        }

        public static string Str259()
        {
            // From Str259 to Str264 the lengths alternate between 11 and 9, and from Str265 to
            // Str272 they alternate between 8 and 9. The offsets run 3648 through 3699 for Str259
            // to Str264, then 3708 for Str265 and 3716 for Str266, and continue until Str273
            // begins at 3776.
            return Entries[259] ?? Decode(259, 3648, 11);
        }

        public static string Str260()
        {
            return Entries[260] ?? Decode(260, 3659, 9);
        }

        public static string Str261()
        {
            return Entries[261] ?? Decode(261, 3668, 11);
        }

        public static string Str262()
        {
            return Entries[262] ?? Decode(262, 3679, 9);
        }

        public static string Str263()
        {
            return Entries[263] ?? Decode(263, 3688, 11);
        }

        public static string Str264()
        {
            return Entries[264] ?? Decode(264, 3699, 9);
        }

        public static string Str265()
        {
            return Entries[265] ?? Decode(265, 3708, 8);
        }

        public static string Str266()
        {
            return Entries[266] ?? Decode(266, 3716, 9);
        }

        public static string Str267()
        {
            return Entries[267] ?? Decode(267, 3725, 8);
        }

        public static string Str268()
        {
            return Entries[268] ?? Decode(268, 3733, 9);
        }

        public static string Str269()
        {
            return Entries[269] ?? Decode(269, 3742, 8);
        }

        public static string Str270()
        {
            return Entries[270] ?? Decode(270, 3750, 9);
        }

        public static string Str271()
        {
            return Entries[271] ?? Decode(271, 3759, 8);
        }

        public static string Str272()
        {
            return Entries[272] ?? Decode(272, 3767, 9);
        }

        public static string Str273()
        {
            return Entries[273] ?? Decode(273, 3776, 16);
        }

        public static string Str274()
        {
            return Entries[274] ?? Decode(274, 3792, 17);
        }

        public static string Str275()
        {
            return Entries[275] ?? Decode(275, 3809, 20);
        }

        public static string Str276()
        {
            return Entries[276] ?? Decode(276, 3829, 19);
        }

        public static string Str277()
        {
            return Entries[277] ?? Decode(277, 3848, 5);
        }

        public static string Str278()
        {
            return Entries[278] ?? Decode(278, 3853, 12);
        }

        public static string Str279()
        {
            return Entries[279] ?? Decode(279, 3865, 7);
        }

        public static string Str280()
        {
            return Entries[280] ?? Decode(280, 3872, 13);
        }

        public static string Str281()
        {
            return Entries[281] ?? Decode(281, 3885, 8);
        }

        public static string Str282()
        {
            return Entries[282] ?? Decode(282, 3893, 13);
        }

        public static string Str283()
        {
            return Entries[283] ?? Decode(283, 3906, 9);
        }

        public static string Str284()
        {
            return Entries[284] ?? Decode(284, 3915, 9);
        }

        public static string Str285()
        {
            return Entries[285] ?? Decode(285, 3924, 11);
        }

        public static string Str286()
        {
            return Entries[286] ?? Decode(286, 3935, 18);
        }

        public static string Str287()
        {
            return Entries[287] ?? Decode(287, 3953, 12);
        }

        public static string Str288()
        {
            return Entries[288] ?? Decode(288, 3965, 18);
        }

        public static string Str289()
        {
            // Str288 and Str289 take 18 bytes each, from 3965 and 3983, so Str290 starts at 4001.
            return Entries[289] ?? Decode(289, 3983, 18);
        }

        public static string Str290()
        {
            return Entries[290] ?? Decode(290, 4001, 6);
        }

        public static string Str291()
        {
            return Entries[291] ?? Decode(291, 4007, 11);
        }

        public static string Str292()
        {
            return Entries[292] ?? Decode(292, 4018, 14);
        }

        public static string Str293()
        {
            return Entries[293] ?? Decode(293, 4032, 13);
        }

        public static string Str294()
        {
            return Entries[294] ?? Decode(294, 4045, 15);
        }

        public static string Str295()
        {
            return Entries[295] ?? Decode(295, 4060, 14);
        }

        public static string Str296()
        {
            return Entries[296] ?? Decode(296, 4074, 15);
        }

        public static string Str297()
        {
            // Str297 to Str302 take 9, 10, 11, 19, 12 and 19 bytes, and Str303 to Str308 repeat
            // the same six lengths. Each group spans 80 bytes, so 4089 plus 80 gives 4169 for
            // Str303, and 4169 plus 80 gives 4249 for Str309.
            return Entries[297] ?? Decode(297, 4089, 9);
        }

        public static string Str298()
        {
            return Entries[298] ?? Decode(298, 4098, 10);
        }

        public static string Str299()
        {
            return Entries[299] ?? Decode(299, 4108, 11);
        }

        public static string Str300()
        {
            return Entries[300] ?? Decode(300, 4119, 19);
        }

        public static string Str301()
        {
            return Entries[301] ?? Decode(301, 4138, 12);
        }

        public static string Str302()
        {
            return Entries[302] ?? Decode(302, 4150, 19);
        }

        public static string Str303()
        {
            return Entries[303] ?? Decode(303, 4169, 9);
        }

        public static string Str304()
        {
            return Entries[304] ?? Decode(304, 4178, 10);
        }

        public static string Str305()
        {
            return Entries[305] ?? Decode(305, 4188, 11);
        }

        public static string Str306()
        {
            return Entries[306] ?? Decode(306, 4199, 19);
        }

        public static string Str307()
        {
            return Entries[307] ?? Decode(307, 4218, 12);
        }

        public static string Str308()
        {
            return Entries[308] ?? Decode(308, 4230, 19);
        }

        public static string Str309()
        {
            return Entries[309] ?? Decode(309, 4249, 4);
        }

        public static string Str310()
        {
            return Entries[310] ?? Decode(310, 4253, 5);
        }

        public static string Str311()
        {
            return Entries[311] ?? Decode(311, 4258, 6);
        }

        public static string Str312()
        {
            return Entries[312] ?? Decode(312, 4264, 14);
        }

        public static string Str313()
        {
            return Entries[313] ?? Decode(313, 4278, 7);
        }

        public static string Str314()
        {
            return Entries[314] ?? Decode(314, 4285, 14);
        }

        public static string Str315()
        {
            return Entries[315] ?? Decode(315, 4299, 10);
        }

        public static string Str316()
        {
            // 22 bytes from 4309 end at 4330, and Str317 takes the next 12 bytes from 4331,
            // leaving Str318 at 4343.
            return Entries[316] ?? Decode(316, 4309, 22);
        }

        public static string Str317()
        {
            return Entries[317] ?? Decode(317, 4331, 12);
        }

        public static string Str318()
        {
            return Entries[318] ?? Decode(318, 4343, 4);
        }

        public static string Str319()
        {
            return Entries[319] ?? Decode(319, 4347, 8);
        }

        public static string Str320()
        {
            return Entries[320] ?? Decode(320, 4355, 5);
        }

        public static string Str321()
        {
            return Entries[321] ?? Decode(321, 4360, 5);
        }

        public static string Str322()
        {
            return Entries[322] ?? Decode(322, 4365, 9);
        }

        public static string Str323()
        {
            return Entries[323] ?? Decode(323, 4374, 20);
        }

        public static string Str324()
        {
            return Entries[324] ?? Decode(324, 4394, 7);
        }

        public static string Str325()
        {
            return Entries[325] ?? Decode(325, 4401, 12);
        }

        public static string Str326()
        {
            return Entries[326] ?? Decode(326, 4413, 4);
        }

        public static string Str327()
        {
            return Entries[327] ?? Decode(327, 4417, 7);
        }

        public static string Str328()
        {
            return Entries[328] ?? Decode(328, 4424, 6);
        }

        public static string Str329()
        {
            return Entries[329] ?? Decode(329, 4430, 16);
        }

        public static string Str330()
        {
            return Entries[330] ?? Decode(330, 4446, 7);
        }

        public static string Str331()
        {
            return Entries[331] ?? Decode(331, 4453, 16);
        }

        public static string Str332()
        {
            return Entries[332] ?? Decode(332, 4469, 11);
        }

        public static string Str333()
        {
            return Entries[333] ?? Decode(333, 4480, 17);
        }

        public static string Str334()
        {
            return Entries[334] ?? Decode(334, 4497, 15);
        }

        public static string Str335()
        {
            // 19 bytes from 4512 end at 4530, so Str336 starts at 4531 and covers 8 bytes up to
            // 4538.
            return Entries[335] ?? Decode(335, 4512, 19);
        }

        public static string Str336()
        {
            return Entries[336] ?? Decode(336, 4531, 8);
        }

        public static string Str337()
        {
            return Entries[337] ?? Decode(337, 4539, 17);
        }

        public static string Str338()
        {
            return Entries[338] ?? Decode(338, 4556, 12);
        }

        public static string Str339()
        {
            return Entries[339] ?? Decode(339, 4568, 19);
        }

        public static string Str340()
        {
            return Entries[340] ?? Decode(340, 4587, 6);
        }

        public static string Str341()
        {
            return Entries[341] ?? Decode(341, 4593, 13);
        }

        public static string Str342()
        {
            return Entries[342] ?? Decode(342, 4606, 7);
        }

        public static string Str343()
        {
            return Entries[343] ?? Decode(343, 4613, 15);
        }

        public static string Str344()
        {
            return Entries[344] ?? Decode(344, 4628, 9);
        }

        public static string Str345()
        {
            return Entries[345] ?? Decode(345, 4637, 15);
        }

        public static string Str346()
        {
            return Entries[346] ?? Decode(346, 4652, 13);
        }

        public static string Str347()
        {
            return Entries[347] ?? Decode(347, 4665, 16);
        }

        public static string Str348()
        {
            return Entries[348] ?? Decode(348, 4681, 6);
        }

        public static string Str349()
        {
            return Entries[349] ?? Decode(349, 4687, 13);
        }

        public static string Str350()
        {
            return Entries[350] ?? Decode(350, 4700, 17);
        }

        public static string Str351()
        {
            return Entries[351] ?? Decode(351, 4717, 12);
        }

        public static string Str352()
        {
            return Entries[352] ?? Decode(352, 4729, 18);
        }

        public static string Str353()
        {
            // Str353 and Str354 both take 17 bytes, from 4747 and 4764, so Str355 starts at 4781.
            return Entries[353] ?? Decode(353, 4747, 17);
        }

        public static string Str354()
        {
            return Entries[354] ?? Decode(354, 4764, 17);
        }

        public static string Str355()
        {
            return Entries[355] ?? Decode(355, 4781, 21);
        }

        public static string Str356()
        {
            return Entries[356] ?? Decode(356, 4802, 19);
        }

        public static string Str357()
        {
            return Entries[357] ?? Decode(357, 4821, 12);
        }

        public static string Str358()
        {
            return Entries[358] ?? Decode(358, 4833, 16);
        }

        public static string Str359()
        {
            return Entries[359] ?? Decode(359, 4849, 11);
        }

        public static string Str360()
        {
            return Entries[360] ?? Decode(360, 4860, 17);
        }

        public static string Str361()
        {
            return Entries[361] ?? Decode(361, 4877, 11);
        }

        public static string Str362()
        {
            return Entries[362] ?? Decode(362, 4888, 19);
        }

        public static string Str363()
        {
            return Entries[363] ?? Decode(363, 4907, 13);
        }

        public static string Str364()
        {
            return Entries[364] ?? Decode(364, 4920, 19);
        }

        public static string Str365()
        {
            return Entries[365] ?? Decode(365, 4939, 10);
        }

        public static string Str366()
        {
            // Str366 and Str368 are 22 bytes each and Str367 sits between them at 11 bytes. The
            // offsets go 4949, 4971 and 4982, and Str369 starts at 5004.
            return Entries[366] ?? Decode(366, 4949, 22);
        }

        public static string Str367()
        {
            return Entries[367] ?? Decode(367, 4971, 11);
        }

        public static string Str368()
        {
            return Entries[368] ?? Decode(368, 4982, 22);
        }

        public static string Str369()
        {
            return Entries[369] ?? Decode(369, 5004, 14);
        }

        public static string Str370()
        {
            // Str370 and Str372 are 29 bytes each, and Str371 and Str373 are 15 bytes each. The
            // offsets go 5018, 5047, 5062 and 5091, and Str374 starts at 5106.
            return Entries[370] ?? Decode(370, 5018, 29);
        }

        public static string Str371()
        {
            return Entries[371] ?? Decode(371, 5047, 15);
        }

        public static string Str372()
        {
            return Entries[372] ?? Decode(372, 5062, 29);
        }

        public static string Str373()
        {
            return Entries[373] ?? Decode(373, 5091, 15);
        }

        public static string Str374()
        {
            // This is the last slice: 26 bytes from 5106 end at byte 5131. This accessor therefore
            // needs Utf8Data to hold at least 5132 bytes and Entries to have slot 374, that is, at
            // least 375 slots. An accessor added after this one would take slot 375 and a slice
            // starting at 5132, and both arrays would have to grow to match.
            return Entries[374] ?? Decode(374, 5106, 26);
        }
    }
}
