/*
 * Converts between a device position (chassis, slot, chip) and one integer ID, and builds the list
 * of IDs from the rows of a card-listing command output. GetSuIDList counts the rows for chassis 1
 * and 2 to pick a 6-, 10- or 14-slot layout. AddsuIDList then reads each row ending in "ok", maps
 * its row slot through GetSlotID and encodes every chip with GetID into the shared static
 * SuIDList. GetSlot does the reverse: it turns an ID back into text by recounting rows with
 * GetSlotCounts and mapping the slot back through GetNewSlotID.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ZenveLin.NetDetect.Core
{
    public class GetssID
    {
        /// <summary>
        /// Shared by every caller. GetSuIDList clears and refills this same instance and returns
        /// it, so a list kept from an earlier call changes on the next one. AddsuIDList only
        /// appends to it.
        /// </summary>
        public static List<string> SuIDList = new List<string>();

        /// <summary>
        /// 根据ssID获取槽位
        /// </summary>
        /// <param name="suID"></param>
        /// <returns></returns>
        public static string GetSlot(int suID, string[] strResult)
        {
            int slotCounts = 0;
            int chipsNum = 0;
            // Decodes the layout built by GetID: 320 IDs per chassis and 10 per slot. Example: 372
            // gives chassis 372/320+1 = 2, old slot (372-320)/10 = 5 and chip 372-320-50 = 2. With
            // 6 rows counted for chassis 2, slot 5 becomes 3, giving "2/3芯片2".
            int chassisID = suID / 320 + 1;
            int slotID_old = (suID - ((chassisID - 1) * 320)) / 10;
            chipsNum = suID - ((chassisID - 1) * 320) - slotID_old * 10;
            string str = "";
            // The slot count comes from the output passed in, so the text is only right when
            // strResult lists the same device the ID was built from.
            slotCounts = GetSlotCounts(chassisID, strResult);
            int slotID_new = GetNewSlotID(slotID_old, slotCounts);
            // Chip index 0 is a card's first chip, so single-chip cards show only chassis and
            // slot.
            if (chipsNum == 0)
            {
                str = chassisID + "/" + slotID_new;
            }
            else
            {
                str = chassisID + "/" + slotID_new + "芯片" + chipsNum;
            }
            return str;
        }

        /// <summary>
        /// 根据老的槽位ID和总槽位数换算成新的槽位ID
        /// </summary>
        /// <param name="slotID_old"></param>
        /// <param name="SlotCounts"></param>
        /// <returns></returns>
        public static int GetNewSlotID(int slotID_old, int SlotCounts)
        {
            // Inverse of GetSlotID for the same layout. A slot number that is not listed, or a
            // count above 14, leaves 0.
            int slotID_new = 0;

            if (SlotCounts <= 6)
            {
                // With up to 6 rows, only physical slots 1, 4, 5 and 8 are used and are renumbered
                // 1 to 4; for example, old slot 8 becomes 4.
                if (slotID_old == 1) slotID_new = 1;
                if (slotID_old == 4) slotID_new = 2;
                if (slotID_old == 5) slotID_new = 3;
                if (slotID_old == 8) slotID_new = 4;
            }
            else if (SlotCounts <= 10)
            {
                if (slotID_old == 1) slotID_new = 1;
                if (slotID_old == 2) slotID_new = 2;
                if (slotID_old == 3) slotID_new = 3;
                if (slotID_old == 4) slotID_new = 4;
                if (slotID_old == 5) slotID_new = 5;
                if (slotID_old == 6) slotID_new = 6;
                if (slotID_old == 7) slotID_new = 7;
                if (slotID_old == 8) slotID_new = 8;
            }
            else if (SlotCounts <= 14)
            {
                // In the 14-slot layout, slots 9 and 10 are skipped, so slots 11 to 14 become 9 to
                // 12.
                if (slotID_old == 1) slotID_new = 1;
                if (slotID_old == 2) slotID_new = 2;
                if (slotID_old == 3) slotID_new = 3;
                if (slotID_old == 4) slotID_new = 4;
                if (slotID_old == 5) slotID_new = 5;
                if (slotID_old == 6) slotID_new = 6;
                if (slotID_old == 7) slotID_new = 7;
                if (slotID_old == 8) slotID_new = 8;
                if (slotID_old == 11) slotID_new = 9;
                if (slotID_old == 12) slotID_new = 10;
                if (slotID_old == 13) slotID_new = 11;
                if (slotID_old == 14) slotID_new = 12;
            }

            return slotID_new;
        }

        /// <summary>
        /// 统计设备槽位数
        /// </summary>
        /// <param name="ChassisID">要统计的框数</param>
        /// <returns></returns>
        public static int GetSlotCounts(int ChassisID, string[] strResult)
        {
            int count = 0;
            foreach (string r in strResult)
            {
                // Matches the chassis number, whitespace and six more fields (a word, a number and
                // five non-space tokens). Regex.IsMatch finds this anywhere in the row, and rows
                // of another shape, such as headers, are not counted.
                if (Regex.IsMatch(r, ChassisID + @"\s+\w+\s+\d+\s+\S+\s+\S+\s+\S+\s+\S+"))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 获取所有的ssID
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSuIDList(string[] strResult)
        {
            // Clearing first keeps IDs from an earlier device out of the result. The per-chassis
            // calls below then append chassis 1 before chassis 2.
            SuIDList.Clear();
            int count1 = 0;
            int count2 = 0;

            //统计第一个机框和第二个机框统计槽位数,以便判断该机框是几槽机型
            foreach (string r in strResult)
            {
                // A row that matches the chassis 1 pattern is not tested against the chassis 2
                // pattern, so it counts once.
                if (Regex.IsMatch(r, @"1\s+\w+\s+\d+\s+\S+\s+\S+\s+\S+\s+\S+"))
                {
                    count1++;
                }
                else if (Regex.IsMatch(r, @"2\s+\w+\s+\d+\s+\S+\s+\S+\s+\S+\s+\S+"))
                {
                    count2++;
                }
            }

            //添加机框1所有ssID
            if (count1 != 0)
            {
                // The row count picks the layout: 1 to 6 rows is the 6-slot type, 7 to 10 the
                // 10-slot type and 11 to 14 the 14-slot type. More than 14 rows adds nothing for
                // that chassis.
                if (count1 <= 6)
                {
                    AddsuIDList(strResult, "1", 6);
                }
                else if (count1 <= 10)
                {
                    AddsuIDList(strResult, "1", 10);
                }
                else if (count1 <= 14)
                {
                    AddsuIDList(strResult, "1", 14);
                }
            }

            //添加机框2所有ssID
            if (count2 != 0)
            {
                // Same choice as for chassis 1. IDs are collected only for chassis 1 and 2.
                if (count2 <= 6)
                {
                    AddsuIDList(strResult, "2", 6);
                }
                else if (count2 <= 10)
                {
                    AddsuIDList(strResult, "2", 10);
                }
                else if (count2 <= 14)
                {
                    AddsuIDList(strResult, "2", 14);
                }
            }

            return SuIDList;
        }

        /// <summary>
        /// 添加ssID到列表中
        /// </summary>
        public static void AddsuIDList(string[] strResult, string ChassisNum, int ChassisType)
        {

            int cld = 1; //记录该槽位的芯片数
            int suid; //记录SSID
            int ChassisID = 0;
            int SlotID = 0;
            string[] metch = new string[] { };
            string cardType = "";
            foreach (string r in strResult)
            {
                metch = r.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // A row becomes IDs only if its trimmed text ends with "ok" and starts with the
                // chassis string.
                if (r.Trim().EndsWith("ok") && r.Trim().StartsWith(ChassisNum))
                {
                    // The fields are split on runs of spaces: field 0 is the chassis, field 1 the
                    // row slot number and the third field from the end the card type.
                    cardType = metch[metch.Length - 3];
                    cld = GetChipsCounts(cardType);
                    // int.Parse throws if the chassis or slot field is not a number.
                    ChassisID = int.Parse(metch[0]); //框ID
                    // Turns the row slot into the physical slot for the layout; for example, row 2
                    // of a 6-slot chassis becomes slot 4.
                    SlotID = GetSlotID(int.Parse(metch[1]), ChassisType); //槽位ID
                    // One ID per chip, with chips numbered from 0. For example, an 08XFP card in
                    // chassis 1, slot 4 yields 40, 41, 42 and 43.
                    for (int i = 0; i < cld; i++)
                    {
                        suid = GetID(ChassisID, SlotID, i);
                        // GetID returns 0 when the slot did not map, so such rows add nothing.
                        if (suid != 0)
                            SuIDList.Add(suid.ToString());
                    }
                }
            }
        }

        //计算SSID
        public static int GetID(int ChassisID, int SlotID, int ChipsNum)
        {
            int ssID = 0;
            // Each chassis spans 320 IDs and each slot 10, which leaves room for chips 0 to 9. For
            // example, chassis 2, slot 3, chip 1 is 320+30+1 = 351. A zero chassis or slot yields
            // 0, which callers treat as no ID.
            if (ChassisID != 0 && SlotID != 0)
                ssID = (ChassisID - 1) * 320 + SlotID * 10 + ChipsNum;

            return ssID;
        }

        /// <summary>
        /// 计算新的槽位ID, 根据机型计算相邻槽位号
        /// </summary>
        /// <param name="slotID"></param>
        /// <param name="ChassisType"></param>
        /// <returns></returns>
        public static int GetSlotID(int slotID, int ChassisType)
        {
            // Maps a row's slot number to the physical slot that GetID encodes and GetNewSlotID
            // reverses. Row numbers not listed, or a type other than 6, 10 or 14, give 0.
            int newSlotID = 0;
            if (ChassisType == 6)
            {
                if (slotID == 1) newSlotID = 1;
                if (slotID == 2) newSlotID = 4;
                if (slotID == 3) newSlotID = 5;
                if (slotID == 4) newSlotID = 8;
            }
            if (ChassisType == 10)
            {
                if (slotID == 1) newSlotID = 1;
                if (slotID == 2) newSlotID = 2;
                if (slotID == 3) newSlotID = 3;
                if (slotID == 4) newSlotID = 4;
                if (slotID == 5) newSlotID = 5;
                if (slotID == 6) newSlotID = 6;
                if (slotID == 7) newSlotID = 7;
                if (slotID == 8) newSlotID = 8;
            }
            if (ChassisType == 14)
            {
                if (slotID == 1) newSlotID = 1;
                if (slotID == 2) newSlotID = 2;
                if (slotID == 3) newSlotID = 3;
                if (slotID == 4) newSlotID = 4;
                if (slotID == 5) newSlotID = 5;
                if (slotID == 6) newSlotID = 6;
                if (slotID == 7) newSlotID = 7;
                if (slotID == 8) newSlotID = 8;
                // In the 14-slot layout, rows 9 to 12 skip slots 9 and 10.
                if (slotID == 9) newSlotID = 11;
                if (slotID == 10) newSlotID = 12;
                if (slotID == 11) newSlotID = 13;
                if (slotID == 12) newSlotID = 14;
            }

            return newSlotID;
        }

        /// <summary>
        /// 根据设备型号或者匹配卡型号来获取芯片的个数
        /// </summary>
        /// <param name="CardType">匹配卡型号如：48GT/4SFP  04XFP 08XFP等</param>
        /// <returns></returns>
        public static int GetChipsCounts(string CardType)
        {
            // A card type that matches no pattern keeps one chip. Matching is by substring, so
            // extra text around the model name still matches.
            int ChipsCounts = 1;
            if (Regex.IsMatch(CardType, @"48GT/4SFP") || Regex.IsMatch(CardType, @"04XFP") || Regex.IsMatch(CardType, @"48SFP/4GT"))
            {
                ChipsCounts = 2;
            }
            // Checked last, so 08XFP wins if a name also contains one of the two-chip patterns.
            if (Regex.IsMatch(CardType, @"08XFP"))
            {
                ChipsCounts = 4;
            }
            return ChipsCounts;
        }
    }
}
