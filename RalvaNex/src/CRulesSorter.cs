using System;
using System.Collections.Generic;

using TWS_Constants;
using TWS_Database;

namespace RalvaNex
{
    /// <summary>
    /// Compare returns the negated score, so in an ascending sort the rule with the higher score
    /// comes first.
    /// </summary>
    public class CRulesSorter : IComparer<CRule>
    {
        //Higher score will means more seriousness comparing to compared rule
        //Logic:
        // RUL - GENERAL
        //      Online State
        //      In Call State
        //      Ofline State
        // PHP State
        //      Subscrib  Into   DND State
        // RUL - SPECIAL
        // ALL - GENERAL --> all rules are general from type RUL, PHP, CFG
        // RUL - TYPE   ----> Special rules

        bool CheckIfPHPorRULGeneral(CRule rule)
        {
            bool bRet = false;
            if (rule != null)
            {
                if (rule.RuleType == TWS_Constants.ERuleType.GENERAL)
                {
                    if (rule.ApplicationGuid == CTwsApplicationsGuids.PHP || rule.ApplicationGuid == CTwsApplicationsGuids.RUL)
                    {
                        bRet = true;
                    }

                }

            }
            return bRet;
        }

        bool CheckIfRULSpecial(CRule rule)
        {
            bool bRet = false;

            if (rule != null)
            {
                if (rule.RuleType == TWS_Constants.ERuleType.TYPE)
                {
                    if (rule.ApplicationGuid == CTwsApplicationsGuids.RUL)
                    {
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

        int CalcPresenceScore(CRule rule)
        {
            int score = 0;

            // Get the value for the enum count
            int enumCount = (int)rule.InstantType;
            if (enumCount == 0)//every
            {
                // "Every" is weighted as the number of values in the InstantType enum, which
                // places it above any single instant type.
                enumCount = Enum.GetValues(rule.InstantType.GetType()).Length;//system get max count of enumarable type
            }

            //if JustBeforeEnd - > JustBeforeEnd == Online (100)
            if (CRuleRangeDate.GetInstantInt(rule.InstantType, rule.InstantEnum) == CRuleRangeDate.GetInstantInt(TWS_Constants.EPresenceType.INSTANT, TWS_Constants.ETWSState.ONLINE))
            {
                // A rule equivalent to instant Online gets no presence weight.
                enumCount = 0;
            }

            // For example, ActivationState 1 and InstantType 2 give 2048 + 512 = 2560. Activation
            // outweighs presence while the enum count stays below 8.
            score += 2048 * (int)rule.ActivationState;

            score += 256 * enumCount;

            return score;
        }

        int GetPHPSupremacy(CRule ruleLeft)
        {
            /*
             * For equal rules in Name should be taken PHP rule.
             */
            if (ruleLeft.ApplicationGuid == TWS_Constants.CTwsApplicationsGuids.PHP)
            {
                // Two points is less than the 32-point recency bonus, so PHP only wins ties that
                // recency does not decide.
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Returns 1 when left is preferred, -1 when right is, and 0 only for the same application
        /// and forward type. When applications differ, the PHP rule is put in the dominant slot.
        /// The reference checks then map the slot result back to left or right.
        /// </summary>
        int GetForwardTypeOrder(CRule left, CRule right)
        {
            /** MAIN logic order 
             * - PH(left) > RUL (right)
             *  -- TimeSlot(left) > Busy (right) () PH == RUL -- left is higher
             *  -- Busy(left)  < TimeSlot (right) -- right is higher
             */
            int score = 0;

            //dominant side for certaing cases
            var rulTypeLeft = left;
            var rulTypeRight = right;

            if (left.ApplicationGuid != right.ApplicationGuid)
            {
                if (right.ApplicationGuid == TWS_Constants.CTwsApplicationsGuids.PHP)
                {
                    rulTypeLeft = right;
                    rulTypeRight = left;
                }
            }

            bool isPHP_RUL_swaped = CRuleForwardAction.IsRULTopPriorityCompareToPHP(rulTypeLeft.ForwardType, rulTypeRight.ForwardType, rulTypeLeft.ApplicationGuid == rulTypeRight.ApplicationGuid);

            if (left.ApplicationGuid == right.ApplicationGuid && left.ForwardType == right.ForwardType)
            {
                score = 0;
            }
            else if (!isPHP_RUL_swaped)
            {
                score = 1;
                //if we havent swaped - we do not have swap - but it do not allways mean that lef is better comparing to right
                //its better to check with reference
                if ((object)rulTypeRight == (object)left)
                {
                    score = -1;
                }
            }
            else if (left.ApplicationGuid != right.ApplicationGuid && rulTypeRight.ApplicationGuid == TWS_Constants.CTwsApplicationsGuids.RUL && ((ERuleForwardType)rulTypeRight.ForwardType >= ERuleForwardType.DND && (ERuleForwardType)rulTypeRight.ForwardType <= ERuleForwardType.CUSTOM))
            {
                score = -1;
                if ((object)rulTypeRight == (object)left)
                {
                    score = 1;
                }
            }
            else
            {
                // The question is asked again in reverse order. If the answer is still true, the
                // score stays 0 and enum order decides.
                isPHP_RUL_swaped = CRuleForwardAction.IsRULTopPriorityCompareToPHP(rulTypeRight.ForwardType, rulTypeLeft.ForwardType, rulTypeLeft.ApplicationGuid == rulTypeRight.ApplicationGuid);
                if (!isPHP_RUL_swaped)
                {
                    score = -1;
                    if ((object)rulTypeRight == (object)left)
                    {
                        score = 1;
                    }
                }
            }

            if (!(left.ApplicationGuid == right.ApplicationGuid && left.ForwardType == right.ForwardType))
            {
                if (score == 0)//when we do not have conclusion - we take side by enum order
                {
                    // If nothing else decides, the numerically lower forward type wins.
                    score = left.ForwardType < right.ForwardType ? 1 : -1;
                }
            }
            return score;
        }

        #region >>> IComparer <CRule> Members

        int IComparer<CRule>.Compare(CRule x, CRule y)
        {
            int score = 0; //base score is equal
            // Equal Guids must compare as 0, or sorting a list against itself becomes
            // inconsistent.
            if (x.Guid == y.Guid)
            {
                score = 0; // every should be equal to themself
            }
            else if  (x.ActivationState == TWS_Constants.ERuleActivationState.DEACTIVATE && y.ActivationState == TWS_Constants.ERuleActivationState.DEACTIVATE)
            {
                // After the final negation, deactivated rules sort by ascending Name.
                score = String.Compare(y.Name, x.Name);//deactivate rule with higher Name - be with less priority
            }
            else if  //comparing two general
                (
                (CheckIfPHPorRULGeneral(x) && CheckIfPHPorRULGeneral(y))
                || (CheckIfRULSpecial(x) && CheckIfPHPorRULGeneral(y)) ||
                (CheckIfRULSpecial(y) && CheckIfPHPorRULGeneral(x))
                )
            {
                int leftScore = CalcPresenceScore(x);
                int rightScore = CalcPresenceScore(y);
                if (leftScore == rightScore)
                {
                    leftScore += GetPHPSupremacy(x);
                    rightScore += GetPHPSupremacy(y);

                    //Calculate forward type order
                    int forwardScore = GetForwardTypeOrder(x, y);
                    if (forwardScore == 1)
                    {
                        // 64 exceeds 32 + 2, so forward type outweighs recency and PHP supremacy.
                        // It only applies when presence scores tie.
                        leftScore += 64;
                    }
                    else if (forwardScore == -1)
                    {
                        rightScore += 64;
                    }
                }

                //Take care for priority of setting both sides have the same score
                if (x.LastTimeModified > y.LastTimeModified)
                {
                    // This bonus is applied even when presence scores differ. Those differences
                    // are multiples of 256, so 32 cannot reverse them. When the times are equal, y
                    // gets the bonus.
                    leftScore += 32;
                }
                else
                {
                    rightScore += 32;
                }

                score = leftScore - rightScore;
                //score=-1,  the left element compare to right is less.
                //score=0, equal
                //score=1, is greater.
            }

            else if (((object)x != null) && ((object)y != null))
            {
                // After the final negation, the smaller Priority value sorts first.
                score = y.Priority - x.Priority;
            }
            return score * -1;
        }

        #endregion >> IComparer <CRule> Members
    }
}
