/*
 * Keeps every per-match count and flag packed into one 200-byte array, ScoreDetails, so each
 * property here reads or writes a fixed offset in that array through BitConverter instead of
 * holding its own field. Every accessor first checks the array for null and, if it is null, calls
 * ResetScore. ResetScore runs the base reset and then allocates a fresh zeroed array, so the first
 * touch of any property also clears base state. CalculateScore reads these properties to rebuild
 * RedScore and BlueScore. It uses either the manual or the automatic lap counters, chosen by the
 * UseAutoLapCountSystem flag stored in the same array.
 */
using System;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Extends ScoreInfo with a byte-packed store of laps, ball counts, hybrid counts and flags.
    /// RedScore, BlueScore and the adjust values it writes and reads belong to the base class.
    /// </summary>
    public class Score2008Info : ScoreInfo
    {
        /// <summary>
        /// Single backing store for every count and flag below. It is null until ResetScore or the
        /// ScoreDetails setter supplies an array, and each reset replaces it rather than clearing
        /// it in place.
        /// </summary>
        private byte[] _scoreDetails;

        /// <summary>
        /// Hands out the buffer itself, so a caller that changes its bytes changes the properties
        /// too. An array assigned here needs at least 135 bytes because the highest offset used is
        /// 134; with a shorter one the BitConverter reads and SetValue writes throw. An assigned
        /// null is rebuilt by the next property access, which resets.
        /// </summary>
        public byte[] ScoreDetails
        {
            get { return _scoreDetails; }
            set { _scoreDetails = value; }
        }


        /// <summary>
        /// Runs the base reset first and then swaps in a new zeroed buffer. Every lap, ball and
        /// hybrid count here drops to 0, and every flag becomes false, UseAutoLapCountSystem
        /// included. The null guards in the properties call this as well, so they reset base state
        /// as a side effect.
        /// </summary>
        public override void ResetScore()
        {
            base.ResetScore();
            InitializeScoreDetail();
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void CalculateAutoWinner()
        {
            base.CalculateAutoWinner();
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void CalculateWinner()
        {
            base.CalculateWinner();
        }

        /// <summary>
        /// Rebuilds both totals from the adjust values on each call, so calling it twice gives the
        /// same result rather than a doubled one. Weights are 2 per lap, 4 per hybrid lap, 8 per
        /// ball over, 2 per ball under and a flat 8 per hybrid bonus flag.
        /// </summary>
        public override void CalculateScore()
        {
            // Only one lap set counts. With the flag on, the manual counters at offsets 8–31 are
            // ignored; with it off, the auto counters at 104–127 are ignored.
            if (UseAutoLapCountSystem)
            {
                // Auto example: AdjustRedScore 0 and auto laps 1, 1 and 0 give 0 + 2 + 2 + 0 = 4.
                RedScore = AdjustRedScore + (AutoRedTeam1LapCount * 2) +
                           (AutoRedTeam2LapCount * 2) +
                           (AutoRedTeam3LapCount * 2);

                // Blue uses the same lap weight as red, reading its own three counters.
                BlueScore = AdjustBlueScore + (AutoBlueTeam1LapCount * 2) +
                            (AutoBlueTeam2LapCount * 2) +
                            (AutoBlueTeam3LapCount * 2);
            }
            else
            {
                // Manual example: AdjustRedScore 5 and manual laps 3, 2 and 1 give 5 + 6 + 4 + 2 =
                // 17 before the additions below.
                RedScore = AdjustRedScore + (RedTeam1LapCount * 2) +
                           (RedTeam2LapCount * 2) + (RedTeam3LapCount * 2);

                BlueScore = AdjustBlueScore + (BlueTeam1LapCount * 2) +
                            (BlueTeam2LapCount * 2) + (BlueTeam3LapCount * 2);
            }


            // Continuing the manual example, RedBall1OverCount 1 and RedBall2OverCount 0 add 8,
            // giving 25.
            RedScore += (RedBall1OverCount + RedBall2OverCount) * 8;
            // Two unders across both red balls add 4, giving 29.
            RedScore += (RedBall1UnderCount + RedBall2UnderCount) * 2;
            // The hybrid counters are bytes that C# widens to int before adding, so the sum cannot
            // wrap at 255. One hybrid lap adds 4, giving 33.
            RedScore += (RedTeam1HybridLapCount + RedTeam2HybridLapCount + RedTeam3HybridLapCount) *
                        4;

            // Blue mirrors the red weights exactly, reading the blue ball and hybrid offsets.
            BlueScore += (BlueBall1OverCount + BlueBall2OverCount) * 8;
            BlueScore += (BlueBall1UnderCount + BlueBall2UnderCount) * 2;
            BlueScore += (BlueTeam1HybridLapCount + BlueTeam2HybridLapCount + BlueTeam3HybridLapCount) *
                         4;

            // Each bonus flag adds a flat 8 whatever the counts are. With RedBall1HybridBonus set,
            // the example ends at 41.
            if (RedBall1HybridBonus)
                RedScore += 8;

            if (RedBall2HybridBonus)
                RedScore += 8;

            if (BlueBall1HybridBonus)
                BlueScore += 8;

            if (BlueBall2HybridBonus)
                BlueScore += 8;
        }

        public override void CalculateFinalScore()
        {
            base.CalculateFinalScore();
        }

        /// <summary>
        /// Allocates zeroed bytes, which BitConverter reads back as 0 for every int and false for
        /// every bool. The old array is dropped, not cleared, so a reference a caller took earlier
        /// from ScoreDetails keeps its old contents.
        /// </summary>
        public void InitializeScoreDetail()
        {
            // The highest offset any property here uses is 134. Offsets 0–7, 32–37, 92–99 and 135
            // onward are not touched by any accessor in this class.
            var data = new byte[200];

            ScoreDetails = data;
        }

        /// <summary>
        /// Sums the three red counters of whichever set UseAutoLapCountSystem selects, so the total
        /// follows the flag without any counter being copied. Hybrid laps are not part of it.
        /// Example: auto laps 2, 0 and 4 with the flag set give 6.
        /// </summary>
        public int RedLapCount
        {
            get
            {
                // Same guard as in every accessor below: a null buffer triggers a full ResetScore
                // before the read, so a read in that state returns 0 or false.
                if (ScoreDetails == null)
                    ResetScore();

                // The flag is itself read from the buffer at offset 134, so it is evaluated after
                // the guard has made sure the array exists.
                if (UseAutoLapCountSystem)
                {
                    return this.AutoRedTeam1LapCount + this.AutoRedTeam2LapCount + this.AutoRedTeam3LapCount;
                }
                else
                {
                    return RedTeam1LapCount + RedTeam2LapCount + RedTeam3LapCount;
                }
            }
        }

        /// <summary>
        /// Manual lap counter stored as a 4-byte int at offsets 8–11. Manual red teams 1–3 sit at
        /// 8, 12 and 16, and blue at 20, 24 and 28.
        /// </summary>
        public int RedTeam1LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                // Reads the four bytes in the machine's byte order, the same order GetBytes writes
                // them in the setter, so the round trip holds on one machine.
                return BitConverter.ToInt32(ScoreDetails, 8);
            }
            set
            {
                // In a setter, the guard means the value lands in the freshly reset buffer, with
                // every other count already set back to zero.
                if (ScoreDetails == null)
                    ResetScore();

                // GetBytes(int) yields four bytes, and the loop copies them to indices 8, 9, 10
                // and 11 in turn, touching only this slot.
                byte[] data = BitConverter.GetBytes(value);

                int index = 8;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Byte-sized counter with a 2-byte slot at 70–71. Red hybrid slots start at 70, 72 and 74,
        /// and blue at 76, 78 and 80.
        /// </summary>
        public byte RedTeam1HybridLapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                // Reads only the single byte at 70, so the result is always in 0–255.
                return ScoreDetails[70];
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                // The byte is widened to a short, so the setter writes two bytes, 70 and 71. On a
                // little-endian machine these are the value and then 0, which is the byte the
                // getter reads plus a zero in the second half of the slot.
                byte[] data = BitConverter.GetBytes((short) value);

                int index = 70;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Same 2-byte slot scheme as team 1, at 72–73.
        /// </summary>
        public byte RedTeam2HybridLapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return ScoreDetails[72];
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes((short) value);

                int index = 72;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Same 2-byte slot scheme, at 74–75, the last red hybrid slot.
        /// </summary>
        public byte RedTeam3HybridLapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return ScoreDetails[74];
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes((short) value);

                int index = 74;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Manual counter at 12–15, between red team 1 and red team 3.
        /// </summary>
        public int RedTeam2LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 12);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 12;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Manual counter at 16–19, ending right before blue team 1 at 20.
        /// </summary>
        public int RedTeam3LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();


                return BitConverter.ToInt32(ScoreDetails, 16);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 16;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Blue hybrid slot at 76–77, following the red hybrid slots.
        /// </summary>
        public byte BlueTeam1HybridLapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return ScoreDetails[76];
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes((short) value);

                int index = 76;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Blue hybrid slot at 78–79.
        /// </summary>
        public byte BlueTeam2HybridLapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return ScoreDetails[78];
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes((short) value);

                int index = 78;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Blue hybrid slot at 80–81, the last hybrid slot, ending right before the ball flags at
        /// 82.
        /// </summary>
        public byte BlueTeam3HybridLapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return ScoreDetails[80];
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes((short) value);

                int index = 80;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }


        /// <summary>
        /// Blue counterpart of RedLapCount. Example: manual laps 1, 1 and 1 with the flag off give
        /// 3, whatever the auto counters hold.
        /// </summary>
        public int BlueLapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                if (UseAutoLapCountSystem)
                {
                    return this.AutoBlueTeam1LapCount + this.AutoBlueTeam2LapCount + this.AutoBlueTeam3LapCount;
                }
                else
                {
                    return this.BlueTeam1LapCount + this.BlueTeam2LapCount + this.BlueTeam3LapCount;
                }
            }
        }

        /// <summary>
        /// Manual counter at 20–23, right after the red manual counters.
        /// </summary>
        public int BlueTeam1LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 20);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 20;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Manual counter at 24–27.
        /// </summary>
        public int BlueTeam2LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 24);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 24;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Manual counter at 28–31. The ball counters do not start until 38, so 32–37 lie between.
        /// </summary>
        public int BlueTeam3LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 28);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 28;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball counters form two 16-byte blocks, ball 1 at 38–53 and ball 2 at 54–69. Each block
        /// is ordered red over, red under, blue over, blue under, which puts this one at 42–45.
        /// </summary>
        public int RedBall1UnderCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 42);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 42;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball-2 block, red under slot at 58–61.
        /// </summary>
        public int RedBall2UnderCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 58);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 58;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// First slot of the ball-1 block, 38–41, weighted 8 per count in CalculateScore.
        /// </summary>
        public int RedBall1OverCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 38);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 38;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// First slot of the ball-2 block, 54–57.
        /// </summary>
        public int RedBall2OverCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 54);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 54;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }


        /// <summary>
        /// One-byte flag at 82. GetBytes(bool) gives a single byte, 1 for true and 0 for false, so
        /// the loop writes only index 82. Ball flags use 82–85 and team flags 86–91, with red
        /// before blue.
        /// </summary>
        public bool RedBall1CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                // ToBoolean treats any nonzero byte as true, so any nonzero value written straight
                // into ScoreDetails at this index also reads back as true.
                return BitConverter.ToBoolean(ScoreDetails, 82);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 82;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball flag at 83.
        /// </summary>
        public bool RedBall2CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 83);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 83;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball flag at 84.
        /// </summary>
        public bool BlueBall1CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 84);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 84;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball flag at 85, the last ball flag, followed directly by the team flags.
        /// </summary>
        public bool BlueBall2CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 85);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 85;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Team flag at 86; red teams 1–3 use 86–88.
        /// </summary>
        public bool RedTeam1CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 86);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 86;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Team flag at 87.
        /// </summary>
        public bool RedTeam2CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 87);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 87;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Team flag at 88.
        /// </summary>
        public bool RedTeam3CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 88);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 88;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Team flag at 89; blue teams 1–3 use 89–91.
        /// </summary>
        public bool BlueTeam1CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 89);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 89;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Team flag at 90.
        /// </summary>
        public bool BlueTeam2CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 90);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 90;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Team flag at 91, the last manual flag. No property here touches 92–99.
        /// </summary>
        public bool BlueTeam3CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 91);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 91;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball-1 block, blue under slot at 50–53, the end of that block.
        /// </summary>
        public int BlueBall1UnderCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 50);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 50;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball-2 block, blue under slot at 66–69, ending right before the hybrid slot at 70.
        /// </summary>
        public int BlueBall2UnderCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 66);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 66;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball-1 block, blue over slot at 46–49.
        /// </summary>
        public int BlueBall1OverCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 46);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 46;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Ball-2 block, blue over slot at 62–65.
        /// </summary>
        public int BlueBall2OverCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 62);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 62;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }



        /// <summary>
        /// One-byte flag at 100. When true, each of the four bonus flags at 100–103 adds a flat 8
        /// to its side in CalculateScore.
        /// </summary>
        public bool RedBall1HybridBonus
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 100);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 100;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Bonus flag at 101.
        /// </summary>
        public bool RedBall2HybridBonus
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 101);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 101;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Bonus flag at 102.
        /// </summary>
        public bool BlueBall1HybridBonus
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 102);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 102;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Bonus flag at 103, directly before the auto lap counters at 104.
        /// </summary>
        public bool BlueBall2HybridBonus
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 103);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 103;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        // Index 104

        public int AutoRedTeam1LapCount
        {
            // Auto lap counter at 104–107, read by CalculateScore and RedLapCount only while
            // UseAutoLapCountSystem is true. Red auto counters sit at 104, 108 and 112, and blue
            // at 116, 120 and 124.
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 104);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 104;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto counter at 108–111.
        /// </summary>
        public int AutoRedTeam2LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 108);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 108;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }


        /// <summary>
        /// Auto counter at 112–115, ending right before the blue auto counters.
        /// </summary>
        public int AutoRedTeam3LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 112);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 112;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }


        // Index 116

        public int AutoBlueTeam1LapCount
        {
            // Blue auto counter at 116–119, used only in auto mode, like the red ones.
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 116);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 116;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto counter at 120–123.
        /// </summary>
        public int AutoBlueTeam2LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 120);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 120;

                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto counter at 124–127, ending right before the auto flags at 128.
        /// </summary>
        public int AutoBlueTeam3LapCount
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToInt32(ScoreDetails, 124);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 124;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }


        /// <summary>
        /// Mode switch stored in the buffer at 134 rather than in a field. Every ResetScore sets it
        /// back to false, which is manual mode, and assigning a new ScoreDetails array takes the
        /// mode from that array's byte 134.
        /// </summary>
        public bool UseAutoLapCountSystem
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 134);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 134;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// One-byte flag at 128. The auto flags fill 128–133, red teams 1–3 and then blue teams
        /// 1–3.
        /// </summary>
        public bool AutoRedTeam1CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 128);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 128;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto flag at 129.
        /// </summary>
        public bool AutoRedTeam2CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 129);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 129;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto flag at 130.
        /// </summary>
        public bool AutoRedTeam3CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 130);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 130;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto flag at 131, the first blue auto flag.
        /// </summary>
        public bool AutoBlueTeam1CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 131);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 131;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto flag at 132.
        /// </summary>
        public bool AutoBlueTeam2CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 132);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 132;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

        /// <summary>
        /// Auto flag at 133, directly before the mode flag at 134, so a wider write at this offset
        /// would reach the mode byte.
        /// </summary>
        public bool AutoBlueTeam3CanScore
        {
            get
            {
                if (ScoreDetails == null)
                    ResetScore();

                return BitConverter.ToBoolean(ScoreDetails, 133);
            }
            set
            {
                if (ScoreDetails == null)
                    ResetScore();

                byte[] data = BitConverter.GetBytes(value);

                int index = 133;
                foreach (byte b in data)
                {
                    ScoreDetails.SetValue(b, index++);
                }
            }
        }

    }
}
