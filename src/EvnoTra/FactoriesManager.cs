/*
 * Runs the production economy for the units held in FDs. Update advances each running unit's timer
 * every frame. The ProcessTick coroutine checks every 0.1 s, in the Running game state only, for
 * units past CompletionTimer. It pays their profit either into the unit's own stored currency,
 * capped at capacity, or straight to the balance, then refreshes the UI. Pricing follows a
 * geometric series, with BuyMax as the closed-form inverse of CostForXFactories, and every
 * purchase or sale recomputes CompletionTimer from the unit count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace EvnoTra
{
    public class FactoriesManager : Singleton<FactoriesManager>
    {
        /// <summary>
        /// Idle seconds are reduced by IdleSlackFixed and then scaled by IdleSlackPercent. With
        /// both at 1.0, this just drops one second.
        /// </summary>
        private const float IdleSlackPercent = 1.0f;
        private const float IdleSlackFixed = 1.0f;
        public FactoryData[] NewGameFactoriesData;
        public FactoryData[] FDs;


        void Start()
        {
            StartCoroutine(ProcessTick());
        }
        private void Awake()
        {

            // Keeps FDs and the running coroutine alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
        }
        private void Update()
        {
            // Timers run every frame in any game state but reset to 0 whenever a unit is stopped,
            // so a restarted unit begins its cycle from zero.
            foreach (var item in FDs)
            {
                if (item.Running)
                    item.CurrentTimer += Time.deltaTime;
                else
                    item.CurrentTimer = 0;
            }



        }
        private IEnumerator ProcessTick()
        {
            while (true)

            {

                // Payouts happen only in the Running state. Timers keep growing meanwhile, so a
                // unit that passed CompletionTimer pays once, not once per missed cycle, when the
                // state returns.
                if (GameManager.CurrentState == State.Running)
                {

                    foreach (var item in FDs)
                    {

                        if (item.Running && item.CurrentTimer > item.CompletionTimer)
                        {
                            // Manual units stop after each cycle and wait for OnStartTimer, while
                            // automated ones keep running.
                            if (!item.Automated)
                                item.Running = false;


                            item.CurrentTimer = 0;

                            // Collectible units bank profit locally for later gathering. The
                            // others pay the balance directly and may show a coin burst.
                            if (item.CollectibleCurrency)
                                AddCurrencyToFactory(item, CalculateFactoryProfit(item,false));
                                       
                            else
                            {

                                GameManager.AddToBalance(CalculateFactoryProfit(item,false));
                                if (item.BurstIcons)
                                    UIFactoriesManager.Instance.DisplayProfitsByIconsBurst(CalculateFactoryProfit(item, false), 1);
                            }
                               
                        }


                    }
                    UIManager.Instance.UpdateUI();


                }




                // Checks run ten times a second, so a finished cycle is noticed up to 0.1 s late,
                // and the overshoot is discarded by the timer reset.
                yield return new WaitForSeconds(0.1f);
            }
        }

        public void AddCurrencyToFactory(FactoryData data, double profit)
        {
            data.CurrentCurrency += profit;
            // Clamping to capacity also stops the unit until GatherFactoriesCurrency or
            // CollectCurrency restarts it. For example, capacity 100, stored 90 and profit 25 give
            // stored 100 and Running false.
            if (data.CurrentCurrency >= data.BaseFactoryCapacity)
            {
                data.CurrentCurrency = data.BaseFactoryCapacity;
                data.Running = false;
            }
        }
        public void AddCurrencyToFactoryForTime(FactoryData data, float time)
        {

            // Multiplies the per-cycle profit by time directly, without dividing by
            // CompletionTimer, then applies the same capacity clamp.
            data.CurrentCurrency += CalculateFactoryProfit(data,false) * time;
            if (data.CurrentCurrency >= data.BaseFactoryCapacity)
            {
                data.CurrentCurrency = data.BaseFactoryCapacity;
                data.Running = false;
            }

        }

        public void AddTimeToGyms(float time)
        {
            // Covers FDs indices 10 through 18, nine entries, so FDs needs at least 19 elements.
            for (int i = 10; i < 19; i++)
            {
                AddCurrencyToFactoryForTime(FDs[i], time);
            }
        }
        public void GatherFactoriesCurrency()
        {
            foreach (FactoryData item in FDs)
            {

                // Only units holding currency are restarted; an empty unit keeps its current
                // Running state.
                if (item.CurrentCurrency > 0)
                {

                    GameManager.AddToBalance(item.CurrentCurrency);
                    item.CurrentCurrency = 0;
                    item.Running = true;
                }


            }


        }

        public double CalculateFactoryProfit(FactoryData data, bool calculateForFullEnergy = false)
        {
            // Collectible units use the CurrencyFactoriesGain upgrade. Others use CurrencyWorkGain
            // and fall to a tenth of their profit while CurrentResourceB is 0 or below, unless
            // calculateForFullEnergy is set. For example, base 5, count 4 and multiplier 1 give 20
            // before upgrades, or 2 without ResourceB.
            if (data.CollectibleCurrency)
                return Singleton<UpgradesManager>.Instance.ApplyUpgrade(data.BaseFactoryProfit * data.FactoryCount * GameManager.ExtraEarningMultipler, Upgrade.CurrencyFactoriesGain);
            else
            {
                if (GameManager.CurrentResourceB > 0 || calculateForFullEnergy)
                    return Singleton<UpgradesManager>.Instance.ApplyUpgrade(data.BaseFactoryProfit * data.FactoryCount * GameManager.ExtraEarningMultipler, Upgrade.CurrencyWorkGain);
                else
                    return Singleton<UpgradesManager>.Instance.ApplyUpgrade(0.1f * data.BaseFactoryProfit * data.FactoryCount * GameManager.ExtraEarningMultipler, Upgrade.CurrencyWorkGain);
            }
        }
        public void CalculateIdleProfit(float SecondsIdle, float LastTimerValue, FactoryData data)
        {

            // For example, 100 s away becomes 99 s with both slack constants at 1.0.
            SecondsIdle = (SecondsIdle - IdleSlackFixed) * IdleSlackPercent;
            double profit = 0;
            // Stopped units and absences of 20 s or less earn nothing and leave the timer
            // untouched.
            if (data.Running && SecondsIdle > 20)
            {


                // A payout happens only if the absence outlasted the time left in the current
                // cycle. Otherwise the time is just added to the timer.
                if (SecondsIdle > (data.CompletionTimer - LastTimerValue))
                {


                    if (data.Automated == true)
                    {

                        profit = CalculateFactoryProfit(data,false) * (SecondsIdle / data.CompletionTimer);

                        // For example, with CompletionTimer 10, LastTimerValue 4 and 99 s idle,
                        // profit is 9.9 cycles' worth and the timer becomes 99 % 6 + 4 = 7.
                        data.CurrentTimer = (SecondsIdle % (data.CompletionTimer - LastTimerValue)) + LastTimerValue;

                        data.CurrentWorkTimer = data.CurrentWorkTimer + SecondsIdle;

                    }
                    else
                    {
                        // A manual unit completes at most one cycle while away, so it earns a
                        // single payout and its timer resets.
                        profit = CalculateFactoryProfit(data,false);
                        data.CurrentTimer = 0;
                    }


                    if (data.CollectibleCurrency)
                        AddCurrencyToFactory(data, profit);
                    else
                    {
                        // Non-collectible idle earnings include the shareholder bonus and are also
                        // tallied in Idleprofits.
                        GameManager.Idleprofits += profit + GameManager.CalculateShareHolderBonus(profit);
                        GameManager.AddToBalance(profit + GameManager.CalculateShareHolderBonus(profit));
                    }



                }
                else
                {
                    data.CurrentTimer = LastTimerValue + SecondsIdle;
                }
            }
        }
        public double CalculateProfitPerSecond(FactoryData data)
        {

            if (data.Running)
                return CalculateFactoryProfit(data, false) / data.CompletionTimer;
            else
                return 0;
        }
        public double GetNextFactoryCost(FactoryData data)
        {
            double Cost = 0;

            int i = 0;
            // Multipliers below 150 price exactly that many next units one by one. A value of 150
            // or more acts as a buy-as-many-as-affordable mode.
            if (GameManager.CurrentBuyMultiplier < 150)
            {
                for (; GameManager.CurrentBuyMultiplier > i; i++)
                {
                    Cost += data.BaseFactoryCost * (Math.Pow(data.FactoryCostMultipler, data.FactoryCount + i));
                }
            }
            else
            {
                // Adds each next unit's price while the running total plus that price stays under
                // CurrentBalance. For example, base 10, multiplier 1.1, count 0 and balance 25: 10
                // fits, then 21 fits, but 33.1 does not, so the result is 21.
                for (; (Cost + data.BaseFactoryCost * (Math.Pow(data.FactoryCostMultipler, data.FactoryCount + i))) < GameManager.CurrentBalance; Cost += data.BaseFactoryCost * (Math.Pow(data.FactoryCostMultipler, data.FactoryCount + i)), i++)
                {
                }
            }

            // When nothing is affordable in max mode, or the buy multiplier is 0, the base cost is
            // returned.
            if (Cost == 0)
                Cost = data.BaseFactoryCost;

            return Cost;

        }
        public void BuyFactories(FactoryData data)
        {
            // The first purchase of a collectible unit starts and unlocks it before the cost is
            // checked.
            if (data.FactoryCount == 0 && data.CollectibleCurrency)
            {
                data.Running = true;
                data.Unlocked = true;
            }

            double cost = CostForXFactories(GameManager.CurrentBuyMultiplier, data);

            // If the full batch is not affordable, BuyMax picks the largest affordable count
            // instead, which can be 0 and then costs nothing.
            if (cost < GameManager.CurrentBalance)
            {
                GameManager.CurrentBalance -= cost;
                data.FactoryCount += GameManager.CurrentBuyMultiplier;
            }
            else
            {

                int buymax = BuyMax(data);

                cost = CostForXFactories(buymax, data);
                GameManager.CurrentBalance -= cost;
                data.FactoryCount += buymax;
            }

            TutorialManager.Instance.ActivateStep("upgrades");

            // More units shorten the cycle in steps. For example, BaseCompletionTimer 10,
            // FactoryTimerDivision 25 and 60 units give floor(60/25)+1 = 3, a cycle of about 3.33
            // s.
            data.CompletionTimer = data.BaseCompletionTimer / (Mathf.Floor(data.FactoryCount / data.FactoryTimerDivision) + 1);

        }

        public void SellFactories(FactoryData data)
        {
            // Sells at most the units owned. The count is lowered first, so CostForXFactories
            // prices exactly the removed units and refunds their full purchase price.
            int count = Math.Min(GameManager.CurrentBuyMultiplier, data.FactoryCount);
            data.FactoryCount -= count;
            GameManager.CurrentBalance += CostForXFactories(count, data);
            data.CompletionTimer = data.BaseCompletionTimer / (Mathf.Floor(data.FactoryCount / data.FactoryTimerDivision) + 1);
        }


        public double CostForXFactories(int NumberofStores, FactoryData data)
        {
            // Sum of the geometric series base·m^count + … + base·m^(count+n−1), which needs m ≠
            // 1. For example, base 10, m 1.1, count 0 and n 2 give 10·(1.21−1)/0.1 = 21 = 10 + 11.
            double part1 = Math.Pow(data.FactoryCostMultipler, data.FactoryCount) * (Math.Pow(data.FactoryCostMultipler, NumberofStores) - 1);
            return data.BaseFactoryCost * (part1 / (data.FactoryCostMultipler - 1));

        }
        public int BuyMax(FactoryData data)
        {
            // Solves CostForXFactories for n: floor(log_m(balance·(m−1)/(base·m^count) + 1)). For
            // example, balance 25, base 10, m 1.1 and count 0 give log_1.1(1.25) ≈ 2.34, so 2.
            double part1 = GameManager.CurrentBalance * (data.FactoryCostMultipler - 1);
            double part2 = data.BaseFactoryCost * Math.Pow(data.FactoryCostMultipler, data.FactoryCount);
            double part3 = Math.Log((part1 / part2) + 1);
            double part4 = part3 / Math.Log(data.FactoryCostMultipler);
            return (int)Math.Floor(part4);
        }
        public void OnStartTimer(FactoryData data)
        {
            if (!data.Running && data.FactoryCount > 0)
                data.Running = true;
        }

        public void Unlock(FactoryData data)
        {

            data.Unlocked = true;
        }
        public void Automate(FactoryData data)
        {
            if (data.Automated)
                return;


            // Automation is bought only once, and its cost is deducted by adding its negative to
            // the balance.
            if (GameManager.CanBuy(data.AutomateCost))
            {
                GameManager.AddToBalance(-data.AutomateCost);
                data.Automated = true;
            }

        }



    }

}
