/*
 * Skills challenge state for one team. It stores raw results for five components, each raw value
 * paired with a flag saying whether a video exists, plus one computed score per component. The
 * ...WhereVideoExists lists gather only raw values whose flag is set, in a fixed order. The
 * computed scores are plain settable values, which this class only ever writes to zero in
 * ClearScores; OverallScore sums the best three of them. EmptyEntry looks at the raw-with-video
 * side and ZeroPointEntry at the computed side, and ClearScores resets both. None of the derived
 * properties are written to JSON.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.v1
{
    public class InfiniteRechargeHomeSkills : ChallengeBase
    {
        /// <summary>
        /// An opted-in team whose entry group is Samarium counts as unofficial. A null EntryGroup
        /// or any other group gives false.
        /// </summary>
        [JsonIgnore]
        public bool IsUnofficialParticipant => ParticipationOptIn && EntryGroup == GroupTypes.Samarium;

        public string OriginalEntrySlugIfUnofficialParticipant { get; set; }

        public bool AtLeaseOneScoreRemovedByVideoReview { get; set; }

        public DateTime? VideoReviewEmailTime { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool VideoReviewEmailSent => this.VideoReviewEmailTime.HasValue;

        public double GalacticCourseA { get; set; }

        public bool GalacticCourseA_VideoExists { get; set; }

        public double GalacticCourseB { get; set; }

        public bool GalacticCourseB_VideoExists { get; set; }

        /// <summary>
        /// Lists course A then course B, each only when its video flag is set, so the list has zero
        /// to two items. A nonzero score without a video is still left out.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<double> GalacticScoresWhereVideoExists
        {
            get
            {
                var scores = new List<double>();
                if (this.GalacticCourseA_VideoExists)
                {
                    scores.Add(this.GalacticCourseA);
                }
                if (this.GalacticCourseB_VideoExists)
                {
                    scores.Add(this.GalacticCourseB);
                }

                return scores;
            }
        }

        public double GalacticComputedScore { get; set; }

        public double AutoNavBarrel { get; set; }

        public bool AutoNavBarrel_VideoExists { get; set; }

        public double AutoNavSlalom { get; set; }

        public bool AutoNavSlalom_VideoExists { get; set; }

        public double AutoNavBounce { get; set; }

        public bool AutoNavBounce_VideoExists { get; set; }

        /// <summary>
        /// Collects the barrel, slalom and bounce raw values that have videos, then appends a fixed
        /// value that depends on how many were found.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<double> AutoNavScoresWhereVideoExists
        {
            get
            {
                var scores = new List<double>();
                int barrelSlalomOrBounce = 0;
                if (this.AutoNavBarrel_VideoExists)
                {
                    barrelSlalomOrBounce++;
                    scores.Add(this.AutoNavBarrel);
                }
                if (this.AutoNavSlalom_VideoExists)
                {
                    barrelSlalomOrBounce++;
                    scores.Add(this.AutoNavSlalom);
                }
                if (this.AutoNavBounce_VideoExists)
                {
                    barrelSlalomOrBounce++;
                    scores.Add(this.AutoNavBounce);
                }

                // One video appends 120, so the list ends with two items; two videos append 60,
                // giving three items. Zero or three videos append nothing. E.g. barrel only at
                // 35.2 gives [35.2, 120], and barrel 35.2 plus bounce 40.1 gives [35.2, 40.1, 60].
                if (barrelSlalomOrBounce == 1)
                {
                    scores.Add(120.0d);
                }
                else if (barrelSlalomOrBounce == 2)
                {
                    scores.Add(60.0d);
                }

                return scores;
            }
        }

        public double AutoNavComputedScore { get; set; }

        public double HyperdriveBarrel { get; set; }

        public bool HyperdriveBarrel_VideoExists { get; set; }

        public double HyperdriveSlalom { get; set; }

        public bool HyperdriveSlalom_VideoExists { get; set; }

        public double HyperdriveBounce { get; set; }

        public bool HyperdriveBounce_VideoExists { get; set; }

        public double HyperdriveCircuit { get; set; }
        public bool HyperdriveCircuit_VideoExists { get; set; }

        /// <summary>
        /// Barrel, slalom, bounce and circuit, in that order, each only when its video flag is set,
        /// giving zero to four items.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<double> HyperdriveWhereVideoExists
        {
            get
            {
                var scores = new List<double>();
                if (this.HyperdriveBarrel_VideoExists)
                {
                    scores.Add(this.HyperdriveBarrel);
                }
                if (this.HyperdriveSlalom_VideoExists)
                {
                    scores.Add(this.HyperdriveSlalom);
                }
                if (this.HyperdriveBounce_VideoExists)
                {
                    scores.Add(this.HyperdriveBounce);
                }
                if (this.HyperdriveCircuit_VideoExists)
                {
                    scores.Add(this.HyperdriveCircuit);
                }

                return scores;
            }
        }

        public double HyperdriveComputedScore { get; set; }

        public double InterstellarAccuracy { get; set; }

        public bool InterstellarAccuracy_VideoExists { get; set; }

        /// <summary>
        /// Holds the single accuracy value when its video exists, otherwise an empty list.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<double> InterstellarAccuracyScoresWhereVideoExists
        {
            get
            {
                var scores = new List<double>();
                if (this.InterstellarAccuracy_VideoExists)
                {
                    scores.Add(this.InterstellarAccuracy);
                }

                return scores;
            }
        }

        public double InterstellarAccuracyComputedScore { get; set; }

        public double PowerPortChallenge { get; set; }

        public bool PowerPortChallenge_VideoExists { get; set; }

        /// <summary>
        /// Same single-value pattern as the accuracy list, for the power port result.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<double> PowerPortScoresWhereVideoExists
        {
            get
            {
                var scores = new List<double>();
                if (this.PowerPortChallenge_VideoExists)
                {
                    scores.Add(this.PowerPortChallenge);
                }

                return scores;
            }
        }

        public double PowerPortComputedScore { get; set; }

        /// <summary>
        /// Sums the three highest computed scores and rounds to two decimals. There are always five
        /// computed scores, so exactly three are summed. E.g. 140, 120.5, 90, 80 and 0 give 350.5.
        /// OrderedComputedScores is already descending, so the second sort keeps the same order.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public double OverallScore
        { 
            get
            {
                double totalScore = 0.0d;
                var orderedScores = this.OrderedComputedScores;
                var bestThree = orderedScores.OrderByDescending(x => x).Take(3);
                foreach (var score in bestThree)
                {
                    totalScore += score;
                }
                var Round2DScore = Math.Round(totalScore, 2);

                return Round2DScore;
            }
        }

        /// <summary>
        /// True only when no component has a raw value with its video flag set. Raw values without
        /// videos do not count.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool EmptyEntry => !GalacticScoresWhereVideoExists.Any() &&
            !AutoNavScoresWhereVideoExists.Any() &&
            !HyperdriveWhereVideoExists.Any() &&
            !InterstellarAccuracyScoresWhereVideoExists.Any() &&
            !PowerPortScoresWhereVideoExists.Any();

        /// <summary>
        /// Tests the stored computed scores by exact equality with zero, independently of videos. A
        /// team with videos can therefore still be a zero-point entry.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool ZeroPointEntry => this.GalacticComputedScore == 0.0d &&
            this.AutoNavComputedScore == 0.0d &&
            this.HyperdriveComputedScore == 0.0d &&
            this.InterstellarAccuracyComputedScore == 0.0d &&
            this.PowerPortComputedScore == 0.0d;

        /// <summary>
        /// All five computed scores, highest first. A new list is built on each read, so changing
        /// it does not touch the properties.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<double> OrderedComputedScores =>
            new List<double> { this.GalacticComputedScore, this.AutoNavComputedScore, this.HyperdriveComputedScore, 
            this.InterstellarAccuracyComputedScore, this.PowerPortComputedScore }.OrderByDescending(x => x).ToList();

        /// <summary>
        /// Clear all videos and scores, plus computed scores.
        /// </summary>
        public void ClearScores()
        {
            // Each component's raw values, video flags and computed score are reset together.
            // Afterwards EmptyEntry and ZeroPointEntry are both true and OverallScore is 0.
            this.GalacticCourseA = 0.0d;
            this.GalacticCourseA_VideoExists = false;
            this.GalacticCourseB = 0.0d;
            this.GalacticCourseB_VideoExists = false;
            this.GalacticComputedScore = 0.0d;

            this.AutoNavBarrel = 0.0d;
            this.AutoNavBarrel_VideoExists = false;
            this.AutoNavSlalom = 0.0d;
            this.AutoNavSlalom_VideoExists = false;
            this.AutoNavBounce = 0.0d;
            this.AutoNavBounce_VideoExists = false;
            this.AutoNavComputedScore = 0.0d;

            this.HyperdriveBarrel = 0.0d;
            this.HyperdriveBarrel_VideoExists = false;
            this.HyperdriveSlalom = 0.0d;
            this.HyperdriveSlalom_VideoExists = false;
            this.HyperdriveBounce = 0.0d;
            this.HyperdriveBounce_VideoExists = false;
            this.HyperdriveCircuit = 0.0d;
            this.HyperdriveCircuit_VideoExists = false;
            this.HyperdriveComputedScore = 0.0d;

            this.InterstellarAccuracy = 0.0d;
            this.InterstellarAccuracy_VideoExists = false;
            this.InterstellarAccuracyComputedScore = 0.0d;

            this.PowerPortChallenge = 0.0d;
            this.PowerPortChallenge_VideoExists = false;
            this.PowerPortComputedScore = 0.0d;
        }
    }
}
