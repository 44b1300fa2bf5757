/*
 * The other part of StringTable: it creates the two arrays that the accessors read and declares
 * the accessors that the callers use beyond Str374, each in the table's own shape with the next
 * slot and a one-byte slice after the last one. The texts themselves are not part of this
 * repository, so Utf8Data is a placeholder of '_' bytes: every text reads as a run of '_' as long
 * as its slice.
 */
namespace Resources
{
    internal partial class StringTable
    {
        /// <summary>
        /// Builds the two arrays shared by StringTable and declares a long run of static accessors,
        /// each returning one entry of Entries or falling back to Decode. The static constructor
        /// runs once, before any accessor is used, and leaves Entries with 947 null slots and
        /// Utf8Data with 5704 bytes all set to '_'. Every accessor here has the same shape: read
        /// Entries at its slot and, only when that slot is null, call Decode with the same slot, a
        /// byte offset and a length of 1. The slots read here run without a gap from 375 to 946,
        /// and each offset is the slot plus 4757, so the one-byte slices cover bytes 5132 to 5703
        /// in order. From slot 555 on, the number in an accessor's name no longer matches the slot
        /// it reads, so the body, not the name, tells which entry is returned.
        /// </summary>
        private const int SlotCount = 947;
        /// <summary>
        /// ByteCount equals the highest offset read here, 5703, plus the one-byte length, so 5704
        /// is the smallest size that keeps every slice inside Utf8Data; a smaller value makes the
        /// last accessors address bytes past the end of the array.
        /// </summary>
        private const int ByteCount = 5704;

        /// <summary>
        /// C# allows one static constructor per type across all partial parts, and the runtime runs
        /// it once, before the first access to any static member, even when several threads reach
        /// the class together; every accessor below therefore finds both arrays already allocated.
        /// </summary>
        static StringTable()
        {
            // Sized by SlotCount, so valid indices are 0 to 946 and slot 946, read by the last
            // accessor, is the highest one. A new string array holds only nulls, which is why the
            // first call of each accessor takes the Decode branch. An accessor for a slot above
            // 946 needs SlotCount raised first, or its read throws IndexOutOfRangeException.
            Entries = new string[SlotCount];
            // The runtime zero-fills a new byte array, and the next line overwrites all of it, so
            // no byte keeps that zero value.
            Utf8Data = new byte[ByteCount];
            // After this call every one of the 5704 positions, including offsets 5132 to 5703 used
            // below, holds the byte code of '_' until something else writes to the array.
            System.Array.Fill(Utf8Data, (byte)'_');
        }

        /// <summary>
        /// First accessor of this part. Slot 375 with offset 5132 fixes the rule every later
        /// accessor here keeps: offset equals slot plus 4757, and the length is 1.
        /// </summary>
        public static string GetString375()
        {
            // The null-coalescing operator evaluates Decode only when Entries[375] is null; when
            // the slot holds a string, that string is returned and Utf8Data is not read. Whatever
            // Decode returns is passed back unchanged, with no further check in this method.
            return Entries[375] ?? Decode(375, 5132, 1);
        }

        /// <summary>
        /// Trace: slot 376 gives 376 + 4757 = 5133, one byte past GetString375's offset, so
        /// neighbouring accessors read adjacent bytes and no two slices overlap.
        /// </summary>
        public static string GetString376()
        {
            return Entries[376] ?? Decode(376, 5133, 1);
        }

        public static string GetString377()
        {
            // The slot appears twice in each body, as the Entries index and as Decode's first
            // argument; the two are equal in every accessor here and must stay so, or the cached
            // lookup and the fallback would address different entries.
            return Entries[377] ?? Decode(377, 5134, 1);
        }

        /// <summary>
        /// The length argument is 1 throughout this part, which is what makes each next offset
        /// exactly the previous one plus 1; an accessor with a longer slice would push every
        /// following offset forward by the extra bytes.
        /// </summary>
        public static string GetString378()
        {
            return Entries[378] ?? Decode(378, 5135, 1);
        }

        public static string GetString379()
        {
            return Entries[379] ?? Decode(379, 5136, 1);
        }

        /// <summary>
        /// Worked case: right after the static constructor Entries[380] is null, so the first call
        /// evaluates Decode(380, 5137, 1); subtracting 4757 from 5137 gives back 380, confirming
        /// the offset rule.
        /// </summary>
        public static string GetString380()
        {
            return Entries[380] ?? Decode(380, 5137, 1);
        }

        public static string GetString381()
        {
            // If two threads call this accessor while slot 381 is still null, each of them finds
            // null and each evaluates Decode; the operator itself adds no locking.
            return Entries[381] ?? Decode(381, 5138, 1);
        }

        public static string GetString382()
        {
            return Entries[382] ?? Decode(382, 5139, 1);
        }

        public static string GetString383()
        {
            return Entries[383] ?? Decode(383, 5140, 1);
        }

        public static string GetString384()
        {
            // Each accessor is an independent static method with its numbers written inline, so
            // moving methods around in the file changes neither the slot nor the byte any of them
            // reads.
            return Entries[384] ?? Decode(384, 5141, 1);
        }

        /// <summary>
        /// Slot 385, offset 5142: ten accessors after GetString375, and ten bytes after 5132, so
        /// the count of accessors from the start of this part always equals the byte distance from
        /// 5132.
        /// </summary>
        public static string GetString385()
        {
            return Entries[385] ?? Decode(385, 5142, 1);
        }

        public static string GetString386()
        {
            return Entries[386] ?? Decode(386, 5143, 1);
        }

        public static string GetString387()
        {
            return Entries[387] ?? Decode(387, 5144, 1);
        }

        public static string GetString388()
        {
            return Entries[388] ?? Decode(388, 5145, 1);
        }

        public static string GetString389()
        {
            return Entries[389] ?? Decode(389, 5146, 1);
        }

        /// <summary>
        /// GetString375 to GetString390 read bytes 5132 to 5147 in order: sixteen accessors,
        /// sixteen consecutive bytes, with no byte shared and none skipped.
        /// </summary>
        public static string GetString390()
        {
            return Entries[390] ?? Decode(390, 5147, 1);
        }

        public static string GetString391()
        {
            return Entries[391] ?? Decode(391, 5148, 1);
        }

        public static string GetString392()
        {
            return Entries[392] ?? Decode(392, 5149, 1);
        }

        public static string GetString393()
        {
            return Entries[393] ?? Decode(393, 5150, 1);
        }

        public static string GetString394()
        {
            return Entries[394] ?? Decode(394, 5151, 1);
        }

        /// <summary>
        /// Slot 395 at offset 5152; a copied method that keeps the old offset but changes the slot
        /// would make two accessors fall back to the same byte and leave one byte unread.
        /// </summary>
        public static string GetString395()
        {
            return Entries[395] ?? Decode(395, 5152, 1);
        }

        public static string GetString396()
        {
            return Entries[396] ?? Decode(396, 5153, 1);
        }

        public static string GetString397()
        {
            return Entries[397] ?? Decode(397, 5154, 1);
        }

        public static string GetString398()
        {
            return Entries[398] ?? Decode(398, 5155, 1);
        }

        public static string GetString399()
        {
            return Entries[399] ?? Decode(399, 5156, 1);
        }

        /// <summary>
        /// Trace: 400 + 4757 = 5157, and 5703 − 5157 = 546 bytes of the covered range still lie
        /// after it, all read by later accessors in this part.
        /// </summary>
        public static string GetString400()
        {
            return Entries[400] ?? Decode(400, 5157, 1);
        }

        public static string GetString401()
        {
            return Entries[401] ?? Decode(401, 5158, 1);
        }

        public static string GetString402()
        {
            return Entries[402] ?? Decode(402, 5159, 1);
        }

        public static string GetString403()
        {
            return Entries[403] ?? Decode(403, 5160, 1);
        }

        public static string GetString404()
        {
            return Entries[404] ?? Decode(404, 5161, 1);
        }

        public static string GetString405()
        {
            return Entries[405] ?? Decode(405, 5162, 1);
        }

        public static string GetString406()
        {
            return Entries[406] ?? Decode(406, 5163, 1);
        }

        public static string GetString407()
        {
            return Entries[407] ?? Decode(407, 5164, 1);
        }

        public static string GetString408()
        {
            return Entries[408] ?? Decode(408, 5165, 1);
        }

        public static string GetString409()
        {
            return Entries[409] ?? Decode(409, 5166, 1);
        }

        /// <summary>
        /// Slot 410 reads byte 5167; like every accessor here it takes no arguments, so callers
        /// cannot choose the slot and each method always answers for the same entry.
        /// </summary>
        public static string GetString410()
        {
            return Entries[410] ?? Decode(410, 5167, 1);
        }

        public static string GetString411()
        {
            return Entries[411] ?? Decode(411, 5168, 1);
        }

        public static string GetString412()
        {
            return Entries[412] ?? Decode(412, 5169, 1);
        }

        public static string GetString413()
        {
            return Entries[413] ?? Decode(413, 5170, 1);
        }

        public static string GetString414()
        {
            return Entries[414] ?? Decode(414, 5171, 1);
        }

        public static string GetString415()
        {
            return Entries[415] ?? Decode(415, 5172, 1);
        }

        public static string GetString416()
        {
            return Entries[416] ?? Decode(416, 5173, 1);
        }

        public static string GetString417()
        {
            return Entries[417] ?? Decode(417, 5174, 1);
        }

        public static string GetString418()
        {
            return Entries[418] ?? Decode(418, 5175, 1);
        }

        public static string GetString419()
        {
            return Entries[419] ?? Decode(419, 5176, 1);
        }

        /// <summary>
        /// Slot 420, offset 5177: 45 accessors after the first, 45 bytes after 5132.
        /// </summary>
        public static string GetString420()
        {
            return Entries[420] ?? Decode(420, 5177, 1);
        }

        public static string GetString421()
        {
            return Entries[421] ?? Decode(421, 5178, 1);
        }

        public static string GetString422()
        {
            return Entries[422] ?? Decode(422, 5179, 1);
        }

        public static string GetString423()
        {
            return Entries[423] ?? Decode(423, 5180, 1);
        }

        public static string GetString424()
        {
            return Entries[424] ?? Decode(424, 5181, 1);
        }

        /// <summary>
        /// Slot 425 at 5182; since offset + length is 5183, well under ByteCount 5704, this slice
        /// is in bounds with room to spare.
        /// </summary>
        public static string GetString425()
        {
            return Entries[425] ?? Decode(425, 5182, 1);
        }

        public static string GetString426()
        {
            return Entries[426] ?? Decode(426, 5183, 1);
        }

        public static string GetString427()
        {
            return Entries[427] ?? Decode(427, 5184, 1);
        }

        public static string GetString428()
        {
            return Entries[428] ?? Decode(428, 5185, 1);
        }

        public static string GetString429()
        {
            return Entries[429] ?? Decode(429, 5186, 1);
        }

        /// <summary>
        /// Slot 430 at offset 5187; the same two numbers, 430 and 5187, appear in both halves of
        /// the body and only there.
        /// </summary>
        public static string GetString430()
        {
            return Entries[430] ?? Decode(430, 5187, 1);
        }

        public static string GetString431()
        {
            return Entries[431] ?? Decode(431, 5188, 1);
        }

        public static string GetString432()
        {
            return Entries[432] ?? Decode(432, 5189, 1);
        }

        public static string GetString433()
        {
            return Entries[433] ?? Decode(433, 5190, 1);
        }

        public static string GetString434()
        {
            return Entries[434] ?? Decode(434, 5191, 1);
        }

        public static string GetString435()
        {
            return Entries[435] ?? Decode(435, 5192, 1);
        }

        public static string GetString436()
        {
            return Entries[436] ?? Decode(436, 5193, 1);
        }

        public static string GetString437()
        {
            return Entries[437] ?? Decode(437, 5194, 1);
        }

        public static string GetString438()
        {
            return Entries[438] ?? Decode(438, 5195, 1);
        }

        public static string GetString439()
        {
            return Entries[439] ?? Decode(439, 5196, 1);
        }

        /// <summary>
        /// Slot 440 at 5197; the accessor returns the slot's string whenever the slot is already
        /// filled, so Utf8Data is consulted only on a null slot.
        /// </summary>
        public static string GetString440()
        {
            return Entries[440] ?? Decode(440, 5197, 1);
        }

        public static string GetString441()
        {
            return Entries[441] ?? Decode(441, 5198, 1);
        }

        public static string GetString442()
        {
            return Entries[442] ?? Decode(442, 5199, 1);
        }

        public static string GetString443()
        {
            return Entries[443] ?? Decode(443, 5200, 1);
        }

        public static string GetString444()
        {
            return Entries[444] ?? Decode(444, 5201, 1);
        }

        public static string GetString445()
        {
            return Entries[445] ?? Decode(445, 5202, 1);
        }

        public static string GetString446()
        {
            return Entries[446] ?? Decode(446, 5203, 1);
        }

        public static string GetString447()
        {
            return Entries[447] ?? Decode(447, 5204, 1);
        }

        public static string GetString448()
        {
            return Entries[448] ?? Decode(448, 5205, 1);
        }

        public static string GetString449()
        {
            return Entries[449] ?? Decode(449, 5206, 1);
        }

        /// <summary>
        /// Halfway check: 450 − 375 = 75 and 5207 − 5132 = 75, so slot and offset advance together
        /// one for one.
        /// </summary>
        public static string GetString450()
        {
            return Entries[450] ?? Decode(450, 5207, 1);
        }

        public static string GetString451()
        {
            return Entries[451] ?? Decode(451, 5208, 1);
        }

        public static string GetString452()
        {
            return Entries[452] ?? Decode(452, 5209, 1);
        }

        public static string GetString453()
        {
            return Entries[453] ?? Decode(453, 5210, 1);
        }

        public static string GetString454()
        {
            return Entries[454] ?? Decode(454, 5211, 1);
        }

        public static string GetString455()
        {
            return Entries[455] ?? Decode(455, 5212, 1);
        }

        public static string GetString456()
        {
            return Entries[456] ?? Decode(456, 5213, 1);
        }

        public static string GetString457()
        {
            return Entries[457] ?? Decode(457, 5214, 1);
        }

        public static string GetString458()
        {
            return Entries[458] ?? Decode(458, 5215, 1);
        }

        public static string GetString459()
        {
            return Entries[459] ?? Decode(459, 5216, 1);
        }

        /// <summary>
        /// Slot 460 at offset 5217; 5703 − 5217 = 486 bytes of the covered range follow it.
        /// </summary>
        public static string GetString460()
        {
            return Entries[460] ?? Decode(460, 5217, 1);
        }

        public static string GetString461()
        {
            return Entries[461] ?? Decode(461, 5218, 1);
        }

        public static string GetString462()
        {
            return Entries[462] ?? Decode(462, 5219, 1);
        }

        public static string GetString463()
        {
            return Entries[463] ?? Decode(463, 5220, 1);
        }

        public static string GetString464()
        {
            return Entries[464] ?? Decode(464, 5221, 1);
        }

        public static string GetString465()
        {
            return Entries[465] ?? Decode(465, 5222, 1);
        }

        public static string GetString466()
        {
            return Entries[466] ?? Decode(466, 5223, 1);
        }

        public static string GetString467()
        {
            return Entries[467] ?? Decode(467, 5224, 1);
        }

        public static string GetString468()
        {
            return Entries[468] ?? Decode(468, 5225, 1);
        }

        public static string GetString469()
        {
            return Entries[469] ?? Decode(469, 5226, 1);
        }

        /// <summary>
        /// Slot 470 at 5227, ninety-five accessors past the first.
        /// </summary>
        public static string GetString470()
        {
            return Entries[470] ?? Decode(470, 5227, 1);
        }

        public static string GetString471()
        {
            return Entries[471] ?? Decode(471, 5228, 1);
        }

        public static string GetString472()
        {
            return Entries[472] ?? Decode(472, 5229, 1);
        }

        public static string GetString473()
        {
            return Entries[473] ?? Decode(473, 5230, 1);
        }

        public static string GetString474()
        {
            return Entries[474] ?? Decode(474, 5231, 1);
        }

        /// <summary>
        /// Slot 475 at 5232; exactly 100 accessors past GetString375 and 100 bytes past 5132.
        /// </summary>
        public static string GetString475()
        {
            return Entries[475] ?? Decode(475, 5232, 1);
        }

        public static string GetString476()
        {
            return Entries[476] ?? Decode(476, 5233, 1);
        }

        public static string GetString477()
        {
            return Entries[477] ?? Decode(477, 5234, 1);
        }

        public static string GetString478()
        {
            return Entries[478] ?? Decode(478, 5235, 1);
        }

        public static string GetString479()
        {
            return Entries[479] ?? Decode(479, 5236, 1);
        }

        /// <summary>
        /// Slot 480 at offset 5237.
        /// </summary>
        public static string GetString480()
        {
            return Entries[480] ?? Decode(480, 5237, 1);
        }

        public static string GetString481()
        {
            return Entries[481] ?? Decode(481, 5238, 1);
        }

        public static string GetString482()
        {
            return Entries[482] ?? Decode(482, 5239, 1);
        }

        public static string GetString483()
        {
            return Entries[483] ?? Decode(483, 5240, 1);
        }

        public static string GetString484()
        {
            return Entries[484] ?? Decode(484, 5241, 1);
        }

        public static string GetString485()
        {
            return Entries[485] ?? Decode(485, 5242, 1);
        }

        public static string GetString486()
        {
            return Entries[486] ?? Decode(486, 5243, 1);
        }

        public static string GetString487()
        {
            return Entries[487] ?? Decode(487, 5244, 1);
        }

        public static string GetString488()
        {
            return Entries[488] ?? Decode(488, 5245, 1);
        }

        public static string GetString489()
        {
            return Entries[489] ?? Decode(489, 5246, 1);
        }

        /// <summary>
        /// Slot 490 at offset 5247; the offset stays below ByteCount minus 1, so the one-byte slice
        /// never reaches past the array end.
        /// </summary>
        public static string GetString490()
        {
            return Entries[490] ?? Decode(490, 5247, 1);
        }

        public static string GetString491()
        {
            return Entries[491] ?? Decode(491, 5248, 1);
        }

        public static string GetString492()
        {
            return Entries[492] ?? Decode(492, 5249, 1);
        }

        public static string GetString493()
        {
            return Entries[493] ?? Decode(493, 5250, 1);
        }

        public static string GetString494()
        {
            return Entries[494] ?? Decode(494, 5251, 1);
        }

        public static string GetString495()
        {
            return Entries[495] ?? Decode(495, 5252, 1);
        }

        public static string GetString496()
        {
            return Entries[496] ?? Decode(496, 5253, 1);
        }

        public static string GetString497()
        {
            return Entries[497] ?? Decode(497, 5254, 1);
        }

        public static string GetString498()
        {
            return Entries[498] ?? Decode(498, 5255, 1);
        }

        public static string GetString499()
        {
            return Entries[499] ?? Decode(499, 5256, 1);
        }

        /// <summary>
        /// Slot 500 at offset 5257: 125 accessors after the first, 125 bytes after 5132.
        /// </summary>
        public static string GetString500()
        {
            return Entries[500] ?? Decode(500, 5257, 1);
        }

        public static string GetString501()
        {
            return Entries[501] ?? Decode(501, 5258, 1);
        }

        public static string GetString502()
        {
            return Entries[502] ?? Decode(502, 5259, 1);
        }

        public static string GetString503()
        {
            return Entries[503] ?? Decode(503, 5260, 1);
        }

        public static string GetString504()
        {
            return Entries[504] ?? Decode(504, 5261, 1);
        }

        public static string GetString505()
        {
            return Entries[505] ?? Decode(505, 5262, 1);
        }

        public static string GetString506()
        {
            return Entries[506] ?? Decode(506, 5263, 1);
        }

        public static string GetString507()
        {
            return Entries[507] ?? Decode(507, 5264, 1);
        }

        public static string GetString508()
        {
            return Entries[508] ?? Decode(508, 5265, 1);
        }

        public static string GetString509()
        {
            return Entries[509] ?? Decode(509, 5266, 1);
        }

        /// <summary>
        /// Slot 510 at offset 5267.
        /// </summary>
        public static string GetString510()
        {
            return Entries[510] ?? Decode(510, 5267, 1);
        }

        public static string GetString511()
        {
            return Entries[511] ?? Decode(511, 5268, 1);
        }

        public static string GetString512()
        {
            return Entries[512] ?? Decode(512, 5269, 1);
        }

        public static string GetString513()
        {
            return Entries[513] ?? Decode(513, 5270, 1);
        }

        public static string GetString514()
        {
            return Entries[514] ?? Decode(514, 5271, 1);
        }

        public static string GetString515()
        {
            return Entries[515] ?? Decode(515, 5272, 1);
        }

        public static string GetString516()
        {
            return Entries[516] ?? Decode(516, 5273, 1);
        }

        public static string GetString517()
        {
            return Entries[517] ?? Decode(517, 5274, 1);
        }

        public static string GetString518()
        {
            return Entries[518] ?? Decode(518, 5275, 1);
        }

        public static string GetString519()
        {
            return Entries[519] ?? Decode(519, 5276, 1);
        }

        /// <summary>
        /// Slot 520 at offset 5277; the method name and slot still agree here, as they do up to
        /// GetString554.
        /// </summary>
        public static string GetString520()
        {
            return Entries[520] ?? Decode(520, 5277, 1);
        }

        public static string GetString521()
        {
            return Entries[521] ?? Decode(521, 5278, 1);
        }

        public static string GetString522()
        {
            return Entries[522] ?? Decode(522, 5279, 1);
        }

        public static string GetString523()
        {
            return Entries[523] ?? Decode(523, 5280, 1);
        }

        public static string GetString524()
        {
            return Entries[524] ?? Decode(524, 5281, 1);
        }

        public static string GetString525()
        {
            return Entries[525] ?? Decode(525, 5282, 1);
        }

        public static string GetString526()
        {
            return Entries[526] ?? Decode(526, 5283, 1);
        }

        public static string GetString527()
        {
            return Entries[527] ?? Decode(527, 5284, 1);
        }

        public static string GetString528()
        {
            return Entries[528] ?? Decode(528, 5285, 1);
        }

        public static string GetString529()
        {
            return Entries[529] ?? Decode(529, 5286, 1);
        }

        /// <summary>
        /// Slot 530 at offset 5287.
        /// </summary>
        public static string GetString530()
        {
            return Entries[530] ?? Decode(530, 5287, 1);
        }

        public static string GetString531()
        {
            return Entries[531] ?? Decode(531, 5288, 1);
        }

        public static string GetString532()
        {
            return Entries[532] ?? Decode(532, 5289, 1);
        }

        public static string GetString533()
        {
            return Entries[533] ?? Decode(533, 5290, 1);
        }

        public static string GetString534()
        {
            return Entries[534] ?? Decode(534, 5291, 1);
        }

        public static string GetString535()
        {
            return Entries[535] ?? Decode(535, 5292, 1);
        }

        public static string GetString536()
        {
            return Entries[536] ?? Decode(536, 5293, 1);
        }

        public static string GetString537()
        {
            return Entries[537] ?? Decode(537, 5294, 1);
        }

        public static string GetString538()
        {
            return Entries[538] ?? Decode(538, 5295, 1);
        }

        public static string GetString539()
        {
            return Entries[539] ?? Decode(539, 5296, 1);
        }

        /// <summary>
        /// Slot 540 at offset 5297.
        /// </summary>
        public static string GetString540()
        {
            return Entries[540] ?? Decode(540, 5297, 1);
        }

        public static string GetString541()
        {
            return Entries[541] ?? Decode(541, 5298, 1);
        }

        public static string GetString542()
        {
            return Entries[542] ?? Decode(542, 5299, 1);
        }

        public static string GetString543()
        {
            return Entries[543] ?? Decode(543, 5300, 1);
        }

        public static string GetString544()
        {
            return Entries[544] ?? Decode(544, 5301, 1);
        }

        public static string GetString545()
        {
            return Entries[545] ?? Decode(545, 5302, 1);
        }

        public static string GetString546()
        {
            return Entries[546] ?? Decode(546, 5303, 1);
        }

        public static string GetString547()
        {
            return Entries[547] ?? Decode(547, 5304, 1);
        }

        public static string GetString548()
        {
            return Entries[548] ?? Decode(548, 5305, 1);
        }

        public static string GetString549()
        {
            return Entries[549] ?? Decode(549, 5306, 1);
        }

        /// <summary>
        /// Slot 550 at offset 5307; four more accessors keep the name equal to the slot after this
        /// one.
        /// </summary>
        public static string GetString550()
        {
            return Entries[550] ?? Decode(550, 5307, 1);
        }

        public static string GetString551()
        {
            return Entries[551] ?? Decode(551, 5308, 1);
        }

        public static string GetString552()
        {
            return Entries[552] ?? Decode(552, 5309, 1);
        }

        public static string GetString553()
        {
            return Entries[553] ?? Decode(553, 5310, 1);
        }

        /// <summary>
        /// Last accessor whose name matches its slot: slot 554, offset 5311. The next method is
        /// named GetString563 but reads slot 555, so names and slots part ways from here on.
        /// </summary>
        public static string GetString554()
        {
            return Entries[554] ?? Decode(554, 5311, 1);
        }

        /// <summary>
        /// Name 563, slot 555, offset 5312: the slot follows 554 without a gap and only the name
        /// skips 555 to 562. Renaming it would change every call site but not the entry it returns.
        /// </summary>
        public static string GetString563()
        {
            return Entries[555] ?? Decode(555, 5312, 1);
        }

        /// <summary>
        /// From here the name exceeds the slot by 8: 564 − 556 = 8, and that difference holds up to
        /// GetString619.
        /// </summary>
        public static string GetString564()
        {
            return Entries[556] ?? Decode(556, 5313, 1);
        }

        public static string GetString565()
        {
            return Entries[557] ?? Decode(557, 5314, 1);
        }

        public static string GetString566()
        {
            return Entries[558] ?? Decode(558, 5315, 1);
        }

        public static string GetString567()
        {
            return Entries[559] ?? Decode(559, 5316, 1);
        }

        public static string GetString568()
        {
            return Entries[560] ?? Decode(560, 5317, 1);
        }

        public static string GetString569()
        {
            return Entries[561] ?? Decode(561, 5318, 1);
        }

        /// <summary>
        /// Trace with the gap of 8: name 570 gives slot 562, and 562 + 4757 = 5319, the offset in
        /// the body.
        /// </summary>
        public static string GetString570()
        {
            return Entries[562] ?? Decode(562, 5319, 1);
        }

        public static string GetString571()
        {
            return Entries[563] ?? Decode(563, 5320, 1);
        }

        public static string GetString572()
        {
            return Entries[564] ?? Decode(564, 5321, 1);
        }

        public static string GetString573()
        {
            return Entries[565] ?? Decode(565, 5322, 1);
        }

        public static string GetString574()
        {
            return Entries[566] ?? Decode(566, 5323, 1);
        }

        public static string GetString575()
        {
            return Entries[567] ?? Decode(567, 5324, 1);
        }

        public static string GetString576()
        {
            return Entries[568] ?? Decode(568, 5325, 1);
        }

        public static string GetString577()
        {
            return Entries[569] ?? Decode(569, 5326, 1);
        }

        public static string GetString578()
        {
            return Entries[570] ?? Decode(570, 5327, 1);
        }

        public static string GetString579()
        {
            return Entries[571] ?? Decode(571, 5328, 1);
        }

        /// <summary>
        /// Name 580, slot 572, offset 5329.
        /// </summary>
        public static string GetString580()
        {
            return Entries[572] ?? Decode(572, 5329, 1);
        }

        public static string GetString581()
        {
            return Entries[573] ?? Decode(573, 5330, 1);
        }

        public static string GetString582()
        {
            return Entries[574] ?? Decode(574, 5331, 1);
        }

        public static string GetString583()
        {
            return Entries[575] ?? Decode(575, 5332, 1);
        }

        public static string GetString584()
        {
            return Entries[576] ?? Decode(576, 5333, 1);
        }

        public static string GetString585()
        {
            return Entries[577] ?? Decode(577, 5334, 1);
        }

        public static string GetString586()
        {
            return Entries[578] ?? Decode(578, 5335, 1);
        }

        public static string GetString587()
        {
            return Entries[579] ?? Decode(579, 5336, 1);
        }

        public static string GetString588()
        {
            return Entries[580] ?? Decode(580, 5337, 1);
        }

        public static string GetString589()
        {
            return Entries[581] ?? Decode(581, 5338, 1);
        }

        /// <summary>
        /// Name 590, slot 582, offset 5339.
        /// </summary>
        public static string GetString590()
        {
            return Entries[582] ?? Decode(582, 5339, 1);
        }

        public static string GetString591()
        {
            return Entries[583] ?? Decode(583, 5340, 1);
        }

        public static string GetString592()
        {
            return Entries[584] ?? Decode(584, 5341, 1);
        }

        public static string GetString593()
        {
            return Entries[585] ?? Decode(585, 5342, 1);
        }

        public static string GetString594()
        {
            return Entries[586] ?? Decode(586, 5343, 1);
        }

        public static string GetString595()
        {
            return Entries[587] ?? Decode(587, 5344, 1);
        }

        public static string GetString596()
        {
            return Entries[588] ?? Decode(588, 5345, 1);
        }

        public static string GetString597()
        {
            return Entries[589] ?? Decode(589, 5346, 1);
        }

        public static string GetString598()
        {
            return Entries[590] ?? Decode(590, 5347, 1);
        }

        public static string GetString599()
        {
            return Entries[591] ?? Decode(591, 5348, 1);
        }

        /// <summary>
        /// Name 600 reads slot 592 at 5349; looking up slot 600 by this name would be off by 8.
        /// </summary>
        public static string GetString600()
        {
            return Entries[592] ?? Decode(592, 5349, 1);
        }

        public static string GetString601()
        {
            return Entries[593] ?? Decode(593, 5350, 1);
        }

        public static string GetString602()
        {
            return Entries[594] ?? Decode(594, 5351, 1);
        }

        public static string GetString603()
        {
            return Entries[595] ?? Decode(595, 5352, 1);
        }

        public static string GetString604()
        {
            return Entries[596] ?? Decode(596, 5353, 1);
        }

        public static string GetString605()
        {
            return Entries[597] ?? Decode(597, 5354, 1);
        }

        public static string GetString606()
        {
            return Entries[598] ?? Decode(598, 5355, 1);
        }

        public static string GetString607()
        {
            return Entries[599] ?? Decode(599, 5356, 1);
        }

        public static string GetString608()
        {
            return Entries[600] ?? Decode(600, 5357, 1);
        }

        public static string GetString609()
        {
            return Entries[601] ?? Decode(601, 5358, 1);
        }

        /// <summary>
        /// Name 610, slot 602, offset 5359.
        /// </summary>
        public static string GetString610()
        {
            return Entries[602] ?? Decode(602, 5359, 1);
        }

        public static string GetString611()
        {
            return Entries[603] ?? Decode(603, 5360, 1);
        }

        public static string GetString612()
        {
            return Entries[604] ?? Decode(604, 5361, 1);
        }

        public static string GetString613()
        {
            return Entries[605] ?? Decode(605, 5362, 1);
        }

        public static string GetString614()
        {
            return Entries[606] ?? Decode(606, 5363, 1);
        }

        public static string GetString615()
        {
            return Entries[607] ?? Decode(607, 5364, 1);
        }

        public static string GetString616()
        {
            return Entries[608] ?? Decode(608, 5365, 1);
        }

        public static string GetString617()
        {
            return Entries[609] ?? Decode(609, 5366, 1);
        }

        public static string GetString618()
        {
            return Entries[610] ?? Decode(610, 5367, 1);
        }

        /// <summary>
        /// Last accessor with a gap of 8: name 619, slot 611, offset 5368.
        /// </summary>
        public static string GetString619()
        {
            return Entries[611] ?? Decode(611, 5368, 1);
        }

        /// <summary>
        /// The name jumps from 619 to 621 while the slot goes on from 611 to 612, so the gap
        /// between name and slot becomes 9; offset 612 + 4757 = 5369 keeps the byte rule unchanged.
        /// </summary>
        public static string GetString621()
        {
            return Entries[612] ?? Decode(612, 5369, 1);
        }

        /// <summary>
        /// Name 622, slot 613, offset 5370; the gap of 9 holds up to GetString854.
        /// </summary>
        public static string GetString622()
        {
            return Entries[613] ?? Decode(613, 5370, 1);
        }

        public static string GetString623()
        {
            return Entries[614] ?? Decode(614, 5371, 1);
        }

        public static string GetString624()
        {
            return Entries[615] ?? Decode(615, 5372, 1);
        }

        public static string GetString625()
        {
            return Entries[616] ?? Decode(616, 5373, 1);
        }

        public static string GetString626()
        {
            return Entries[617] ?? Decode(617, 5374, 1);
        }

        public static string GetString627()
        {
            return Entries[618] ?? Decode(618, 5375, 1);
        }

        public static string GetString628()
        {
            return Entries[619] ?? Decode(619, 5376, 1);
        }

        public static string GetString629()
        {
            return Entries[620] ?? Decode(620, 5377, 1);
        }

        /// <summary>
        /// Name 630, slot 621, offset 5378.
        /// </summary>
        public static string GetString630()
        {
            return Entries[621] ?? Decode(621, 5378, 1);
        }

        public static string GetString631()
        {
            return Entries[622] ?? Decode(622, 5379, 1);
        }

        public static string GetString632()
        {
            return Entries[623] ?? Decode(623, 5380, 1);
        }

        public static string GetString633()
        {
            return Entries[624] ?? Decode(624, 5381, 1);
        }

        public static string GetString634()
        {
            return Entries[625] ?? Decode(625, 5382, 1);
        }

        public static string GetString635()
        {
            return Entries[626] ?? Decode(626, 5383, 1);
        }

        public static string GetString636()
        {
            return Entries[627] ?? Decode(627, 5384, 1);
        }

        public static string GetString637()
        {
            return Entries[628] ?? Decode(628, 5385, 1);
        }

        public static string GetString638()
        {
            return Entries[629] ?? Decode(629, 5386, 1);
        }

        public static string GetString639()
        {
            return Entries[630] ?? Decode(630, 5387, 1);
        }

        public static string GetString640()
        {
            return Entries[631] ?? Decode(631, 5388, 1);
        }

        public static string GetString641()
        {
            return Entries[632] ?? Decode(632, 5389, 1);
        }

        public static string GetString642()
        {
            return Entries[633] ?? Decode(633, 5390, 1);
        }

        public static string GetString643()
        {
            return Entries[634] ?? Decode(634, 5391, 1);
        }

        public static string GetString644()
        {
            return Entries[635] ?? Decode(635, 5392, 1);
        }

        public static string GetString645()
        {
            return Entries[636] ?? Decode(636, 5393, 1);
        }

        public static string GetString646()
        {
            return Entries[637] ?? Decode(637, 5394, 1);
        }

        public static string GetString647()
        {
            return Entries[638] ?? Decode(638, 5395, 1);
        }

        public static string GetString648()
        {
            return Entries[639] ?? Decode(639, 5396, 1);
        }

        public static string GetString649()
        {
            return Entries[640] ?? Decode(640, 5397, 1);
        }

        /// <summary>
        /// Name 650, slot 641, offset 5398.
        /// </summary>
        public static string GetString650()
        {
            return Entries[641] ?? Decode(641, 5398, 1);
        }

        public static string GetString651()
        {
            return Entries[642] ?? Decode(642, 5399, 1);
        }

        public static string GetString652()
        {
            return Entries[643] ?? Decode(643, 5400, 1);
        }

        public static string GetString653()
        {
            return Entries[644] ?? Decode(644, 5401, 1);
        }

        public static string GetString654()
        {
            return Entries[645] ?? Decode(645, 5402, 1);
        }

        public static string GetString655()
        {
            return Entries[646] ?? Decode(646, 5403, 1);
        }

        public static string GetString656()
        {
            return Entries[647] ?? Decode(647, 5404, 1);
        }

        public static string GetString657()
        {
            return Entries[648] ?? Decode(648, 5405, 1);
        }

        public static string GetString658()
        {
            return Entries[649] ?? Decode(649, 5406, 1);
        }

        public static string GetString659()
        {
            return Entries[650] ?? Decode(650, 5407, 1);
        }

        public static string GetString660()
        {
            return Entries[651] ?? Decode(651, 5408, 1);
        }

        public static string GetString661()
        {
            return Entries[652] ?? Decode(652, 5409, 1);
        }

        public static string GetString662()
        {
            return Entries[653] ?? Decode(653, 5410, 1);
        }

        public static string GetString663()
        {
            return Entries[654] ?? Decode(654, 5411, 1);
        }

        public static string GetString664()
        {
            return Entries[655] ?? Decode(655, 5412, 1);
        }

        public static string GetString665()
        {
            return Entries[656] ?? Decode(656, 5413, 1);
        }

        public static string GetString666()
        {
            return Entries[657] ?? Decode(657, 5414, 1);
        }

        public static string GetString667()
        {
            return Entries[658] ?? Decode(658, 5415, 1);
        }

        public static string GetString668()
        {
            return Entries[659] ?? Decode(659, 5416, 1);
        }

        public static string GetString669()
        {
            return Entries[660] ?? Decode(660, 5417, 1);
        }

        public static string GetString670()
        {
            return Entries[661] ?? Decode(661, 5418, 1);
        }

        public static string GetString671()
        {
            return Entries[662] ?? Decode(662, 5419, 1);
        }

        public static string GetString672()
        {
            return Entries[663] ?? Decode(663, 5420, 1);
        }

        public static string GetString673()
        {
            return Entries[664] ?? Decode(664, 5421, 1);
        }

        public static string GetString674()
        {
            return Entries[665] ?? Decode(665, 5422, 1);
        }

        /// <summary>
        /// Name 675, slot 666, offset 5423.
        /// </summary>
        public static string GetString675()
        {
            return Entries[666] ?? Decode(666, 5423, 1);
        }

        public static string GetString676()
        {
            return Entries[667] ?? Decode(667, 5424, 1);
        }

        public static string GetString677()
        {
            return Entries[668] ?? Decode(668, 5425, 1);
        }

        public static string GetString678()
        {
            return Entries[669] ?? Decode(669, 5426, 1);
        }

        public static string GetString679()
        {
            return Entries[670] ?? Decode(670, 5427, 1);
        }

        public static string GetString680()
        {
            return Entries[671] ?? Decode(671, 5428, 1);
        }

        public static string GetString681()
        {
            return Entries[672] ?? Decode(672, 5429, 1);
        }

        public static string GetString682()
        {
            return Entries[673] ?? Decode(673, 5430, 1);
        }

        public static string GetString683()
        {
            return Entries[674] ?? Decode(674, 5431, 1);
        }

        public static string GetString684()
        {
            return Entries[675] ?? Decode(675, 5432, 1);
        }

        public static string GetString685()
        {
            return Entries[676] ?? Decode(676, 5433, 1);
        }

        public static string GetString686()
        {
            return Entries[677] ?? Decode(677, 5434, 1);
        }

        public static string GetString687()
        {
            return Entries[678] ?? Decode(678, 5435, 1);
        }

        public static string GetString688()
        {
            return Entries[679] ?? Decode(679, 5436, 1);
        }

        public static string GetString689()
        {
            return Entries[680] ?? Decode(680, 5437, 1);
        }

        public static string GetString690()
        {
            return Entries[681] ?? Decode(681, 5438, 1);
        }

        public static string GetString691()
        {
            return Entries[682] ?? Decode(682, 5439, 1);
        }

        public static string GetString692()
        {
            return Entries[683] ?? Decode(683, 5440, 1);
        }

        public static string GetString693()
        {
            return Entries[684] ?? Decode(684, 5441, 1);
        }

        public static string GetString694()
        {
            return Entries[685] ?? Decode(685, 5442, 1);
        }

        public static string GetString695()
        {
            return Entries[686] ?? Decode(686, 5443, 1);
        }

        public static string GetString696()
        {
            return Entries[687] ?? Decode(687, 5444, 1);
        }

        public static string GetString697()
        {
            return Entries[688] ?? Decode(688, 5445, 1);
        }

        public static string GetString698()
        {
            return Entries[689] ?? Decode(689, 5446, 1);
        }

        public static string GetString699()
        {
            return Entries[690] ?? Decode(690, 5447, 1);
        }

        /// <summary>
        /// Name 700, slot 691, offset 5448; 5703 − 5448 = 255 covered bytes follow.
        /// </summary>
        public static string GetString700()
        {
            return Entries[691] ?? Decode(691, 5448, 1);
        }

        public static string GetString701()
        {
            return Entries[692] ?? Decode(692, 5449, 1);
        }

        public static string GetString702()
        {
            return Entries[693] ?? Decode(693, 5450, 1);
        }

        public static string GetString703()
        {
            return Entries[694] ?? Decode(694, 5451, 1);
        }

        public static string GetString704()
        {
            return Entries[695] ?? Decode(695, 5452, 1);
        }

        public static string GetString705()
        {
            return Entries[696] ?? Decode(696, 5453, 1);
        }

        public static string GetString706()
        {
            return Entries[697] ?? Decode(697, 5454, 1);
        }

        public static string GetString707()
        {
            return Entries[698] ?? Decode(698, 5455, 1);
        }

        public static string GetString708()
        {
            return Entries[699] ?? Decode(699, 5456, 1);
        }

        public static string GetString709()
        {
            return Entries[700] ?? Decode(700, 5457, 1);
        }

        public static string GetString710()
        {
            return Entries[701] ?? Decode(701, 5458, 1);
        }

        public static string GetString711()
        {
            return Entries[702] ?? Decode(702, 5459, 1);
        }

        public static string GetString712()
        {
            return Entries[703] ?? Decode(703, 5460, 1);
        }

        public static string GetString713()
        {
            return Entries[704] ?? Decode(704, 5461, 1);
        }

        public static string GetString714()
        {
            return Entries[705] ?? Decode(705, 5462, 1);
        }

        public static string GetString715()
        {
            return Entries[706] ?? Decode(706, 5463, 1);
        }

        public static string GetString716()
        {
            return Entries[707] ?? Decode(707, 5464, 1);
        }

        public static string GetString717()
        {
            return Entries[708] ?? Decode(708, 5465, 1);
        }

        public static string GetString718()
        {
            return Entries[709] ?? Decode(709, 5466, 1);
        }

        public static string GetString719()
        {
            return Entries[710] ?? Decode(710, 5467, 1);
        }

        public static string GetString720()
        {
            return Entries[711] ?? Decode(711, 5468, 1);
        }

        public static string GetString721()
        {
            return Entries[712] ?? Decode(712, 5469, 1);
        }

        public static string GetString722()
        {
            return Entries[713] ?? Decode(713, 5470, 1);
        }

        public static string GetString723()
        {
            return Entries[714] ?? Decode(714, 5471, 1);
        }

        public static string GetString724()
        {
            return Entries[715] ?? Decode(715, 5472, 1);
        }

        /// <summary>
        /// Name 725, slot 716, offset 5473.
        /// </summary>
        public static string GetString725()
        {
            return Entries[716] ?? Decode(716, 5473, 1);
        }

        public static string GetString726()
        {
            return Entries[717] ?? Decode(717, 5474, 1);
        }

        public static string GetString727()
        {
            return Entries[718] ?? Decode(718, 5475, 1);
        }

        public static string GetString728()
        {
            return Entries[719] ?? Decode(719, 5476, 1);
        }

        public static string GetString729()
        {
            return Entries[720] ?? Decode(720, 5477, 1);
        }

        public static string GetString730()
        {
            return Entries[721] ?? Decode(721, 5478, 1);
        }

        public static string GetString731()
        {
            return Entries[722] ?? Decode(722, 5479, 1);
        }

        public static string GetString732()
        {
            return Entries[723] ?? Decode(723, 5480, 1);
        }

        public static string GetString733()
        {
            return Entries[724] ?? Decode(724, 5481, 1);
        }

        public static string GetString734()
        {
            return Entries[725] ?? Decode(725, 5482, 1);
        }

        public static string GetString735()
        {
            return Entries[726] ?? Decode(726, 5483, 1);
        }

        public static string GetString736()
        {
            return Entries[727] ?? Decode(727, 5484, 1);
        }

        public static string GetString737()
        {
            return Entries[728] ?? Decode(728, 5485, 1);
        }

        public static string GetString738()
        {
            return Entries[729] ?? Decode(729, 5486, 1);
        }

        public static string GetString739()
        {
            return Entries[730] ?? Decode(730, 5487, 1);
        }

        public static string GetString740()
        {
            return Entries[731] ?? Decode(731, 5488, 1);
        }

        public static string GetString741()
        {
            return Entries[732] ?? Decode(732, 5489, 1);
        }

        public static string GetString742()
        {
            return Entries[733] ?? Decode(733, 5490, 1);
        }

        public static string GetString743()
        {
            return Entries[734] ?? Decode(734, 5491, 1);
        }

        public static string GetString744()
        {
            return Entries[735] ?? Decode(735, 5492, 1);
        }

        public static string GetString745()
        {
            return Entries[736] ?? Decode(736, 5493, 1);
        }

        public static string GetString746()
        {
            return Entries[737] ?? Decode(737, 5494, 1);
        }

        public static string GetString747()
        {
            return Entries[738] ?? Decode(738, 5495, 1);
        }

        public static string GetString748()
        {
            return Entries[739] ?? Decode(739, 5496, 1);
        }

        public static string GetString749()
        {
            return Entries[740] ?? Decode(740, 5497, 1);
        }

        /// <summary>
        /// Name 750, slot 741, offset 5498.
        /// </summary>
        public static string GetString750()
        {
            return Entries[741] ?? Decode(741, 5498, 1);
        }

        public static string GetString751()
        {
            return Entries[742] ?? Decode(742, 5499, 1);
        }

        public static string GetString752()
        {
            return Entries[743] ?? Decode(743, 5500, 1);
        }

        public static string GetString753()
        {
            return Entries[744] ?? Decode(744, 5501, 1);
        }

        public static string GetString754()
        {
            return Entries[745] ?? Decode(745, 5502, 1);
        }

        public static string GetString755()
        {
            return Entries[746] ?? Decode(746, 5503, 1);
        }

        public static string GetString756()
        {
            return Entries[747] ?? Decode(747, 5504, 1);
        }

        public static string GetString757()
        {
            return Entries[748] ?? Decode(748, 5505, 1);
        }

        public static string GetString758()
        {
            return Entries[749] ?? Decode(749, 5506, 1);
        }

        public static string GetString759()
        {
            return Entries[750] ?? Decode(750, 5507, 1);
        }

        public static string GetString760()
        {
            return Entries[751] ?? Decode(751, 5508, 1);
        }

        public static string GetString761()
        {
            return Entries[752] ?? Decode(752, 5509, 1);
        }

        public static string GetString762()
        {
            return Entries[753] ?? Decode(753, 5510, 1);
        }

        public static string GetString763()
        {
            return Entries[754] ?? Decode(754, 5511, 1);
        }

        public static string GetString764()
        {
            return Entries[755] ?? Decode(755, 5512, 1);
        }

        public static string GetString765()
        {
            return Entries[756] ?? Decode(756, 5513, 1);
        }

        public static string GetString766()
        {
            return Entries[757] ?? Decode(757, 5514, 1);
        }

        public static string GetString767()
        {
            return Entries[758] ?? Decode(758, 5515, 1);
        }

        public static string GetString768()
        {
            return Entries[759] ?? Decode(759, 5516, 1);
        }

        public static string GetString769()
        {
            return Entries[760] ?? Decode(760, 5517, 1);
        }

        public static string GetString770()
        {
            return Entries[761] ?? Decode(761, 5518, 1);
        }

        public static string GetString771()
        {
            return Entries[762] ?? Decode(762, 5519, 1);
        }

        public static string GetString772()
        {
            return Entries[763] ?? Decode(763, 5520, 1);
        }

        public static string GetString773()
        {
            return Entries[764] ?? Decode(764, 5521, 1);
        }

        public static string GetString774()
        {
            return Entries[765] ?? Decode(765, 5522, 1);
        }

        /// <summary>
        /// Name 775, slot 766, offset 5523.
        /// </summary>
        public static string GetString775()
        {
            return Entries[766] ?? Decode(766, 5523, 1);
        }

        public static string GetString776()
        {
            return Entries[767] ?? Decode(767, 5524, 1);
        }

        public static string GetString777()
        {
            return Entries[768] ?? Decode(768, 5525, 1);
        }

        public static string GetString778()
        {
            return Entries[769] ?? Decode(769, 5526, 1);
        }

        public static string GetString779()
        {
            return Entries[770] ?? Decode(770, 5527, 1);
        }

        public static string GetString780()
        {
            return Entries[771] ?? Decode(771, 5528, 1);
        }

        public static string GetString781()
        {
            return Entries[772] ?? Decode(772, 5529, 1);
        }

        public static string GetString782()
        {
            return Entries[773] ?? Decode(773, 5530, 1);
        }

        public static string GetString783()
        {
            return Entries[774] ?? Decode(774, 5531, 1);
        }

        public static string GetString784()
        {
            return Entries[775] ?? Decode(775, 5532, 1);
        }

        public static string GetString785()
        {
            return Entries[776] ?? Decode(776, 5533, 1);
        }

        public static string GetString786()
        {
            return Entries[777] ?? Decode(777, 5534, 1);
        }

        public static string GetString787()
        {
            return Entries[778] ?? Decode(778, 5535, 1);
        }

        public static string GetString788()
        {
            return Entries[779] ?? Decode(779, 5536, 1);
        }

        public static string GetString789()
        {
            return Entries[780] ?? Decode(780, 5537, 1);
        }

        public static string GetString790()
        {
            return Entries[781] ?? Decode(781, 5538, 1);
        }

        public static string GetString791()
        {
            return Entries[782] ?? Decode(782, 5539, 1);
        }

        public static string GetString792()
        {
            return Entries[783] ?? Decode(783, 5540, 1);
        }

        public static string GetString793()
        {
            return Entries[784] ?? Decode(784, 5541, 1);
        }

        public static string GetString794()
        {
            return Entries[785] ?? Decode(785, 5542, 1);
        }

        public static string GetString795()
        {
            return Entries[786] ?? Decode(786, 5543, 1);
        }

        public static string GetString796()
        {
            return Entries[787] ?? Decode(787, 5544, 1);
        }

        public static string GetString797()
        {
            return Entries[788] ?? Decode(788, 5545, 1);
        }

        public static string GetString798()
        {
            return Entries[789] ?? Decode(789, 5546, 1);
        }

        public static string GetString799()
        {
            return Entries[790] ?? Decode(790, 5547, 1);
        }

        /// <summary>
        /// Name 800, slot 791, offset 5548.
        /// </summary>
        public static string GetString800()
        {
            return Entries[791] ?? Decode(791, 5548, 1);
        }

        public static string GetString801()
        {
            return Entries[792] ?? Decode(792, 5549, 1);
        }

        public static string GetString802()
        {
            return Entries[793] ?? Decode(793, 5550, 1);
        }

        public static string GetString803()
        {
            return Entries[794] ?? Decode(794, 5551, 1);
        }

        public static string GetString804()
        {
            return Entries[795] ?? Decode(795, 5552, 1);
        }

        public static string GetString805()
        {
            return Entries[796] ?? Decode(796, 5553, 1);
        }

        public static string GetString806()
        {
            return Entries[797] ?? Decode(797, 5554, 1);
        }

        public static string GetString807()
        {
            return Entries[798] ?? Decode(798, 5555, 1);
        }

        public static string GetString808()
        {
            return Entries[799] ?? Decode(799, 5556, 1);
        }

        public static string GetString809()
        {
            return Entries[800] ?? Decode(800, 5557, 1);
        }

        public static string GetString810()
        {
            return Entries[801] ?? Decode(801, 5558, 1);
        }

        public static string GetString811()
        {
            return Entries[802] ?? Decode(802, 5559, 1);
        }

        public static string GetString812()
        {
            return Entries[803] ?? Decode(803, 5560, 1);
        }

        public static string GetString813()
        {
            return Entries[804] ?? Decode(804, 5561, 1);
        }

        public static string GetString814()
        {
            return Entries[805] ?? Decode(805, 5562, 1);
        }

        public static string GetString815()
        {
            return Entries[806] ?? Decode(806, 5563, 1);
        }

        public static string GetString816()
        {
            return Entries[807] ?? Decode(807, 5564, 1);
        }

        public static string GetString817()
        {
            return Entries[808] ?? Decode(808, 5565, 1);
        }

        public static string GetString818()
        {
            return Entries[809] ?? Decode(809, 5566, 1);
        }

        public static string GetString819()
        {
            return Entries[810] ?? Decode(810, 5567, 1);
        }

        public static string GetString820()
        {
            return Entries[811] ?? Decode(811, 5568, 1);
        }

        public static string GetString821()
        {
            return Entries[812] ?? Decode(812, 5569, 1);
        }

        public static string GetString822()
        {
            return Entries[813] ?? Decode(813, 5570, 1);
        }

        public static string GetString823()
        {
            return Entries[814] ?? Decode(814, 5571, 1);
        }

        public static string GetString824()
        {
            return Entries[815] ?? Decode(815, 5572, 1);
        }

        /// <summary>
        /// Name 825, slot 816, offset 5573.
        /// </summary>
        public static string GetString825()
        {
            return Entries[816] ?? Decode(816, 5573, 1);
        }

        public static string GetString826()
        {
            return Entries[817] ?? Decode(817, 5574, 1);
        }

        public static string GetString827()
        {
            return Entries[818] ?? Decode(818, 5575, 1);
        }

        public static string GetString828()
        {
            return Entries[819] ?? Decode(819, 5576, 1);
        }

        public static string GetString829()
        {
            return Entries[820] ?? Decode(820, 5577, 1);
        }

        public static string GetString830()
        {
            return Entries[821] ?? Decode(821, 5578, 1);
        }

        public static string GetString831()
        {
            return Entries[822] ?? Decode(822, 5579, 1);
        }

        public static string GetString832()
        {
            return Entries[823] ?? Decode(823, 5580, 1);
        }

        public static string GetString833()
        {
            return Entries[824] ?? Decode(824, 5581, 1);
        }

        public static string GetString834()
        {
            return Entries[825] ?? Decode(825, 5582, 1);
        }

        public static string GetString835()
        {
            return Entries[826] ?? Decode(826, 5583, 1);
        }

        public static string GetString836()
        {
            return Entries[827] ?? Decode(827, 5584, 1);
        }

        public static string GetString837()
        {
            return Entries[828] ?? Decode(828, 5585, 1);
        }

        public static string GetString838()
        {
            return Entries[829] ?? Decode(829, 5586, 1);
        }

        public static string GetString839()
        {
            return Entries[830] ?? Decode(830, 5587, 1);
        }

        public static string GetString840()
        {
            return Entries[831] ?? Decode(831, 5588, 1);
        }

        public static string GetString841()
        {
            return Entries[832] ?? Decode(832, 5589, 1);
        }

        public static string GetString842()
        {
            return Entries[833] ?? Decode(833, 5590, 1);
        }

        public static string GetString843()
        {
            return Entries[834] ?? Decode(834, 5591, 1);
        }

        public static string GetString844()
        {
            return Entries[835] ?? Decode(835, 5592, 1);
        }

        public static string GetString845()
        {
            return Entries[836] ?? Decode(836, 5593, 1);
        }

        public static string GetString846()
        {
            return Entries[837] ?? Decode(837, 5594, 1);
        }

        public static string GetString847()
        {
            return Entries[838] ?? Decode(838, 5595, 1);
        }

        public static string GetString848()
        {
            return Entries[839] ?? Decode(839, 5596, 1);
        }

        public static string GetString849()
        {
            return Entries[840] ?? Decode(840, 5597, 1);
        }

        /// <summary>
        /// Name 850, slot 841, offset 5598.
        /// </summary>
        public static string GetString850()
        {
            return Entries[841] ?? Decode(841, 5598, 1);
        }

        public static string GetString851()
        {
            return Entries[842] ?? Decode(842, 5599, 1);
        }

        public static string GetString852()
        {
            return Entries[843] ?? Decode(843, 5600, 1);
        }

        public static string GetString853()
        {
            return Entries[844] ?? Decode(844, 5601, 1);
        }

        /// <summary>
        /// Name 854, slot 845, offset 5602: the last accessor whose name exceeds its slot by 9.
        /// </summary>
        public static string GetString854()
        {
            return Entries[845] ?? Decode(845, 5602, 1);
        }

        /// <summary>
        /// Named 1048 but reads slot 846, the very next slot after 845, at offset 846 + 4757 =
        /// 5603. The name number says nothing about position here, so find a slot by the numbers in
        /// the body.
        /// </summary>
        public static string GetString1048()
        {
            return Entries[846] ?? Decode(846, 5603, 1);
        }

        /// <summary>
        /// A new prefix with a body of exactly the same shape as the GetString accessors: slot 847,
        /// offset 5604. From CachedString1267 to CachedString1298 the name minus 420 gives the
        /// slot.
        /// </summary>
        public static string CachedString1267()
        {
            return Entries[847] ?? Decode(847, 5604, 1);
        }

        /// <summary>
        /// Trace: 1268 − 420 = 848, and 848 + 4757 = 5605, the offset passed to Decode.
        /// </summary>
        public static string CachedString1268()
        {
            return Entries[848] ?? Decode(848, 5605, 1);
        }

        public static string CachedString1269()
        {
            return Entries[849] ?? Decode(849, 5606, 1);
        }

        public static string CachedString1270()
        {
            return Entries[850] ?? Decode(850, 5607, 1);
        }

        public static string CachedString1271()
        {
            return Entries[851] ?? Decode(851, 5608, 1);
        }

        public static string CachedString1272()
        {
            return Entries[852] ?? Decode(852, 5609, 1);
        }

        public static string CachedString1273()
        {
            return Entries[853] ?? Decode(853, 5610, 1);
        }

        public static string CachedString1274()
        {
            return Entries[854] ?? Decode(854, 5611, 1);
        }

        public static string CachedString1275()
        {
            return Entries[855] ?? Decode(855, 5612, 1);
        }

        public static string CachedString1276()
        {
            return Entries[856] ?? Decode(856, 5613, 1);
        }

        public static string CachedString1277()
        {
            return Entries[857] ?? Decode(857, 5614, 1);
        }

        public static string CachedString1278()
        {
            return Entries[858] ?? Decode(858, 5615, 1);
        }

        public static string CachedString1279()
        {
            return Entries[859] ?? Decode(859, 5616, 1);
        }

        /// <summary>
        /// Name 1280, 1280 − 420 = 860, offset 5617.
        /// </summary>
        public static string CachedString1280()
        {
            return Entries[860] ?? Decode(860, 5617, 1);
        }

        public static string CachedString1281()
        {
            return Entries[861] ?? Decode(861, 5618, 1);
        }

        public static string CachedString1282()
        {
            return Entries[862] ?? Decode(862, 5619, 1);
        }

        public static string CachedString1283()
        {
            return Entries[863] ?? Decode(863, 5620, 1);
        }

        public static string CachedString1284()
        {
            return Entries[864] ?? Decode(864, 5621, 1);
        }

        public static string CachedString1285()
        {
            return Entries[865] ?? Decode(865, 5622, 1);
        }

        public static string CachedString1286()
        {
            return Entries[866] ?? Decode(866, 5623, 1);
        }

        public static string CachedString1287()
        {
            return Entries[867] ?? Decode(867, 5624, 1);
        }

        public static string CachedString1288()
        {
            return Entries[868] ?? Decode(868, 5625, 1);
        }

        public static string CachedString1289()
        {
            return Entries[869] ?? Decode(869, 5626, 1);
        }

        public static string CachedString1290()
        {
            return Entries[870] ?? Decode(870, 5627, 1);
        }

        public static string CachedString1291()
        {
            return Entries[871] ?? Decode(871, 5628, 1);
        }

        public static string CachedString1292()
        {
            return Entries[872] ?? Decode(872, 5629, 1);
        }

        public static string CachedString1293()
        {
            return Entries[873] ?? Decode(873, 5630, 1);
        }

        public static string CachedString1294()
        {
            return Entries[874] ?? Decode(874, 5631, 1);
        }

        public static string CachedString1295()
        {
            return Entries[875] ?? Decode(875, 5632, 1);
        }

        public static string CachedString1296()
        {
            return Entries[876] ?? Decode(876, 5633, 1);
        }

        public static string CachedString1297()
        {
            return Entries[877] ?? Decode(877, 5634, 1);
        }

        /// <summary>
        /// Last of the difference-420 run: name 1298, slot 878, offset 5635.
        /// </summary>
        public static string CachedString1298()
        {
            return Entries[878] ?? Decode(878, 5635, 1);
        }

        /// <summary>
        /// The name jumps from 1298 to 1330 while the slot goes from 878 to 879, so the name minus
        /// 451 now gives the slot, up to CachedString1335.
        /// </summary>
        public static string CachedString1330()
        {
            return Entries[879] ?? Decode(879, 5636, 1);
        }

        public static string CachedString1331()
        {
            return Entries[880] ?? Decode(880, 5637, 1);
        }

        public static string CachedString1332()
        {
            return Entries[881] ?? Decode(881, 5638, 1);
        }

        public static string CachedString1333()
        {
            return Entries[882] ?? Decode(882, 5639, 1);
        }

        public static string CachedString1334()
        {
            return Entries[883] ?? Decode(883, 5640, 1);
        }

        /// <summary>
        /// Name 1335, slot 884, offset 5641.
        /// </summary>
        public static string CachedString1335()
        {
            return Entries[884] ?? Decode(884, 5641, 1);
        }

        /// <summary>
        /// Name jumps again, 1335 to 1373, while the slot steps from 884 to 885; the difference is
        /// now 488 and holds to CachedString1376.
        /// </summary>
        public static string CachedString1373()
        {
            return Entries[885] ?? Decode(885, 5642, 1);
        }

        public static string CachedString1374()
        {
            return Entries[886] ?? Decode(886, 5643, 1);
        }

        public static string CachedString1375()
        {
            return Entries[887] ?? Decode(887, 5644, 1);
        }

        /// <summary>
        /// Name 1376, slot 888, offset 5645; the numbered names end here.
        /// </summary>
        public static string CachedString1376()
        {
            return Entries[888] ?? Decode(888, 5645, 1);
        }

        /// <summary>
        /// Accessors with short letter names start here and carry no number: Hx reads slot 889 at
        /// offset 5646.
        /// </summary>
        public static string Hx()
        {
            return Entries[889] ?? Decode(889, 5646, 1);
        }

        /// <summary>
        /// IM and Im differ only in letter case, which C# treats as two distinct methods; IM reads
        /// slot 890 and Im slot 891, so a call written with the wrong case returns the neighbouring
        /// entry without a compile error.
        /// </summary>
        public static string IM()
        {
            return Entries[890] ?? Decode(890, 5647, 1);
        }

        public static string Im()
        {
            return Entries[891] ?? Decode(891, 5648, 1);
        }

        /// <summary>
        /// JA to JU read slots 892 to 912, one per letter in alphabetical order, so a letter's
        /// position in the alphabet, counted from A as 0, added to 892 gives its slot.
        /// </summary>
        public static string JA()
        {
            return Entries[892] ?? Decode(892, 5649, 1);
        }

        public static string JB()
        {
            return Entries[893] ?? Decode(893, 5650, 1);
        }

        public static string JC()
        {
            return Entries[894] ?? Decode(894, 5651, 1);
        }

        public static string JD()
        {
            return Entries[895] ?? Decode(895, 5652, 1);
        }

        public static string JE()
        {
            return Entries[896] ?? Decode(896, 5653, 1);
        }

        public static string JF()
        {
            return Entries[897] ?? Decode(897, 5654, 1);
        }

        public static string JG()
        {
            return Entries[898] ?? Decode(898, 5655, 1);
        }

        public static string JH()
        {
            return Entries[899] ?? Decode(899, 5656, 1);
        }

        public static string JI()
        {
            return Entries[900] ?? Decode(900, 5657, 1);
        }

        public static string JJ()
        {
            return Entries[901] ?? Decode(901, 5658, 1);
        }

        /// <summary>
        /// Trace: K is the eleventh letter, position 10, so JK reads 892 + 10 = 902 at offset 5659.
        /// </summary>
        public static string JK()
        {
            return Entries[902] ?? Decode(902, 5659, 1);
        }

        public static string JL()
        {
            return Entries[903] ?? Decode(903, 5660, 1);
        }

        public static string JM()
        {
            return Entries[904] ?? Decode(904, 5661, 1);
        }

        public static string JN()
        {
            return Entries[905] ?? Decode(905, 5662, 1);
        }

        public static string JO()
        {
            return Entries[906] ?? Decode(906, 5663, 1);
        }

        public static string JP()
        {
            return Entries[907] ?? Decode(907, 5664, 1);
        }

        public static string JQ()
        {
            return Entries[908] ?? Decode(908, 5665, 1);
        }

        public static string JR()
        {
            return Entries[909] ?? Decode(909, 5666, 1);
        }

        public static string JS()
        {
            return Entries[910] ?? Decode(910, 5667, 1);
        }

        public static string JT()
        {
            return Entries[911] ?? Decode(911, 5668, 1);
        }

        /// <summary>
        /// JU, position 20, reads slot 912 at offset 5669, the last of the upper-case run.
        /// </summary>
        public static string JU()
        {
            return Entries[912] ?? Decode(912, 5669, 1);
        }

        /// <summary>
        /// The lower-case run starts right after JU: Ja reads slot 913 at offset 5670, and the same
        /// letter-position rule gives Ja to Ju slots 913 to 933.
        /// </summary>
        public static string Ja()
        {
            return Entries[913] ?? Decode(913, 5670, 1);
        }

        public static string Jb()
        {
            return Entries[914] ?? Decode(914, 5671, 1);
        }

        public static string Jc()
        {
            return Entries[915] ?? Decode(915, 5672, 1);
        }

        public static string Jd()
        {
            return Entries[916] ?? Decode(916, 5673, 1);
        }

        public static string Je()
        {
            return Entries[917] ?? Decode(917, 5674, 1);
        }

        public static string Jf()
        {
            return Entries[918] ?? Decode(918, 5675, 1);
        }

        public static string Jg()
        {
            return Entries[919] ?? Decode(919, 5676, 1);
        }

        public static string Jh()
        {
            return Entries[920] ?? Decode(920, 5677, 1);
        }

        public static string Ji()
        {
            return Entries[921] ?? Decode(921, 5678, 1);
        }

        public static string Jj()
        {
            return Entries[922] ?? Decode(922, 5679, 1);
        }

        /// <summary>
        /// Trace: k is position 10, so Jk reads 913 + 10 = 923 at offset 5680.
        /// </summary>
        public static string Jk()
        {
            return Entries[923] ?? Decode(923, 5680, 1);
        }

        public static string Jl()
        {
            return Entries[924] ?? Decode(924, 5681, 1);
        }

        public static string Jm()
        {
            return Entries[925] ?? Decode(925, 5682, 1);
        }

        public static string Jn()
        {
            return Entries[926] ?? Decode(926, 5683, 1);
        }

        public static string Jo()
        {
            return Entries[927] ?? Decode(927, 5684, 1);
        }

        public static string Jp()
        {
            return Entries[928] ?? Decode(928, 5685, 1);
        }

        public static string Jq()
        {
            return Entries[929] ?? Decode(929, 5686, 1);
        }

        public static string Jr()
        {
            return Entries[930] ?? Decode(930, 5687, 1);
        }

        public static string Js()
        {
            return Entries[931] ?? Decode(931, 5688, 1);
        }

        public static string Jt()
        {
            return Entries[932] ?? Decode(932, 5689, 1);
        }

        /// <summary>
        /// Ju reads slot 933 at offset 5690, closing the lower-case J run.
        /// </summary>
        public static string Ju()
        {
            return Entries[933] ?? Decode(933, 5690, 1);
        }

        /// <summary>
        /// hU reads slot 934 at offset 5691; from here the names follow no letter rule, so each
        /// slot must be read from its body.
        /// </summary>
        public static string hU()
        {
            return Entries[934] ?? Decode(934, 5691, 1);
        }

        /// <summary>
        /// he reads slot 935 at offset 5692; he, hU and hy are three separate methods because names
        /// are case-sensitive.
        /// </summary>
        public static string he()
        {
            return Entries[935] ?? Decode(935, 5692, 1);
        }

        public static string hy()
        {
            return Entries[936] ?? Decode(936, 5693, 1);
        }

        /// <summary>
        /// iT reads slot 937 at offset 5694.
        /// </summary>
        public static string iT()
        {
            return Entries[937] ?? Decode(937, 5694, 1);
        }

        public static string iW()
        {
            return Entries[938] ?? Decode(938, 5695, 1);
        }

        public static string iX()
        {
            return Entries[939] ?? Decode(939, 5696, 1);
        }

        public static string iY()
        {
            return Entries[940] ?? Decode(940, 5697, 1);
        }

        /// <summary>
        /// iZ reads slot 941 at offset 5698.
        /// </summary>
        public static string iZ()
        {
            return Entries[941] ?? Decode(941, 5698, 1);
        }

        /// <summary>
        /// iv reads slot 942 at offset 5699; only four accessors follow it.
        /// </summary>
        public static string iv()
        {
            return Entries[942] ?? Decode(942, 5699, 1);
        }

        public static string iw()
        {
            return Entries[943] ?? Decode(943, 5700, 1);
        }

        public static string ix()
        {
            return Entries[944] ?? Decode(944, 5701, 1);
        }

        public static string iy()
        {
            return Entries[945] ?? Decode(945, 5702, 1);
        }

        /// <summary>
        /// Last accessor: slot 946 is SlotCount − 1 and offset 5703 is ByteCount − 1, so with
        /// length 1 its slice ends exactly at the end of Utf8Data. An accessor added after it needs
        /// SlotCount raised by one and ByteCount by its byte length.
        /// </summary>
        public static string iz()
        {
            return Entries[946] ?? Decode(946, 5703, 1);
        }
    }
}
