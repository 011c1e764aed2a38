/*
 * Shared UI effects reached through one singleton: coin bursts that fly to a point, floating money
 * tips, a screen shake over a list of transforms, a text banner, and a store purchase that
 * combines these. Coroutines carry the timed parts on fixed-update steps. PlayStore only works
 * with what SetStoreItem stored before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.Veltavex.Baseclass;
using com.Veltavex.Animations;
using System;

namespace com.Veltavex.Tools
{
    public class PlayHold_Tools : Singleton<PlayHold_Tools>
    {
        public Transform NormalGroup;
        public GameObject Money;

        public Transform TipGroup;
        public Text Tip;

        public Animation ShowTextRect;
        public Text ShowText;

        public List<Transform> Shakes;
        /// <summary>
        /// The local positions captured when a shake starts, one per entry of Shakes, restored when
        /// it ends.
        /// </summary>
        List<Vector3> ShakeOrigins;
        /// <summary>
        /// While true, further PlayShake calls are ignored.
        /// </summary>
        bool isShake;

        public AudioClip A_Coin, A_CoinToScore;

        /// <summary>
        /// Set by SetStoreItem and read by PlayStore.
        /// </summary>
        Vector3 StorePos;
        Number StoreNumber;
        GameObject[] StoreClose;


        public void Start()
        {
            if (Shakes == null)
            {
                Shakes = new List<Transform>();
            }
        }

        public void PlayMoney(Vector2 Target, int Multiple = 1, Action act = null)
        {
            StartCoroutine(MoneyAnimation(Target, Multiple, act));
        }

        /// <summary>
        /// Coins spawn at the group origin, spread out while scaling, pause, then fly one by one to
        /// Target.
        /// </summary>
        IEnumerator MoneyAnimation(Vector3 Target, int Multiple, Action act)
        {
            float timeSecond = 0.5f;

            // With Multiple 2, six coins are spawned.
            int count = 3 * Multiple;

            Transform ParentT = NormalGroup;

            AudioManager.instance.PlaySound(A_Coin);

            float time = 0;
            float timeStep = Time.fixedDeltaTime / timeSecond;

            GameObject[] moneys = new GameObject[count];
            Vector3 origin = Vector3.zero;
            Vector3[] targets = new Vector3[count];

            //生成
            for (int i = 0; i < count; i++)
            {
                moneys[i] = Instantiate(Money, ParentT);

                // Each coin's spread position is a random point within 50 units of the origin.
                Vector3 m_Target = UnityEngine.Random.insideUnitCircle * 50f;
                targets[i] = new Vector3(m_Target.x + origin.x, m_Target.y + origin.y);
            }

            //原地展开
            while (time <= 1)
            {
                // The scale follows a quadratic Bezier through 0, 2 and 1, which equals 4t - 3t².
                // It reaches 1.25 at t = 0.5, peaks near 1.33 at t = 2/3, and ends at 1.
                float A = Mathf.Lerp(0, 2, time);
                float B = Mathf.Lerp(2, 1, time);
                Vector3 scale = Vector3.one * Mathf.Lerp(A, B, time);

                for (int i = 0; i < count; i++)
                {
                    // Each coin is activated inside the loop, so it first shows up already placed
                    // and scaled.
                    moneys[i].SetActive(true);
                    moneys[i].transform.localPosition = Vector2.Lerp(origin, targets[i], time);
                    moneys[i].transform.localScale = scale;
                }

                time += timeStep;
                yield return new WaitForFixedUpdate();
            }

            //重置大小
            for (int i = 0; i < count; i++)
            {
                // The loop stops before time reaches exactly 1, so the scale is set to 1 here.
                moneys[i].transform.localScale = Vector3.one;
            }

            yield return new WaitForSeconds(0.2f);

            Vector2 target = Target;
            //移行至标的
            for (int i = 0; i < count - 1; i++)
            {
                moneys[i].AddComponent<Play_MoveTo>().Play(target, 3, 0, false, true, null);
                // The loop yields only for indices divisible by neither 3 nor 4. For i = 0..5 it
                // waits after 1, 2 and 5, so coins leave in small bursts.
                if (i % 3 != 0 && i % 4 != 0)
                {
                    yield return new WaitForFixedUpdate();
                }
            }
            // Only the last coin's move gets the callback that runs act.
            moneys[count - 1].AddComponent<Play_MoveTo>().Play(target, 3, 0, false, true, () =>
            {
                if (act != null)
                {
                    act.Invoke();
                }
            });
        }

        public void PlayMoneyTip(int money, Vector3 pos, bool isLocal = true)
        {
            // A clone of Tip is placed either locally or in world space, then handed to
            // Play_SetActive with 3.
            Text nT = Instantiate(Tip, TipGroup);
            if (isLocal)
            {
                nT.transform.localPosition = pos;
            }
            else
            {
                nT.transform.position = pos;
            }
            nT.gameObject.SetActive(true);
            // With this custom format, 1234 shows "+$1,234" and 0 shows "+$".
            nT.text = money.ToString("+$##,#");

            nT.gameObject.AddComponent<Play_SetActive>().PlayDestory(3);
        }

        /// <summary>
        /// This overload shows the Tip template itself and adds a new Play_SetActive on every call.
        /// </summary>
        public void PlayMoneyTip(int money)
        {
            Tip.gameObject.SetActive(true);
            Tip.text = money.ToString("+$##,#");

            Tip.gameObject.AddComponent<Play_SetActive>().Play(3);
        }


        public void SetShake(List<Transform> list)
        {
            Shakes = list;
        }

        public void AddShake(Transform t)
        {
            Shakes.Add(t);
        }

        /// <summary>
        /// Offsets are added to the positions captured here, not accumulated, so each transform
        /// returns to where it was when the shake began.
        /// </summary>
        public void PlayShake(float second, float force = 5, bool zIndex = false)
        {
            if (isShake)
            {
                return;
            }

            isShake = true;
            ShakeOrigins = new List<Vector3>();
            for (int i = 0; i < Shakes.Count; i++)
            {
                ShakeOrigins.Add(Shakes[i].transform.localPosition);
            }
            List<Vector3> targets = new List<Vector3>();
            targets.Add(new Vector3(force, 0));
            targets.Add(new Vector3(-force, 0));
            targets.Add(new Vector3(0, force));
            targets.Add(new Vector3(0, -force));
            // With zIndex, two depth offsets join the four planar ones.
            if (zIndex)
            {
                targets.Add(new Vector3(0, 0, force));
                targets.Add(new Vector3(0, 0, -force));
            }
            StartCoroutine(ShakeAnimation(second, targets));
        }

        IEnumerator ShakeAnimation(float second, List<Vector3> targets)
        {
            float timeStep = Time.fixedDeltaTime / second;
            float time = 0f;
            while (time < 1)
            {
                // On each fixed step, all shaken transforms jump together by one randomly chosen
                // offset.
                Vector3 target = targets[UnityEngine.Random.Range(0, targets.Count)];
                for (int i = 0; i < Shakes.Count; i++)
                {
                    Shakes[i].transform.localPosition = ShakeOrigins[i] + target;
                }

                time += timeStep;
                yield return new WaitForFixedUpdate();
            }
            for (int i = 0; i < Shakes.Count; i++)
            {
                Shakes[i].transform.localPosition = (ShakeOrigins[i]);
            }
            isShake = false;
        }


        public void PlayTip(string message)
        {
            // An already visible banner restarts its "PageStart" clip. A hidden one is only
            // activated.
            if (ShowTextRect.gameObject.activeInHierarchy)
            {
                ShowTextRect.Play("PageStart");
            }
            else
            {
                ShowTextRect.gameObject.SetActive(true);
            }
            ShowText.text = message;
        } 



        /// <summary>
        /// The stored values stay in place until the next call, so PlayStore reuses them each time.
        /// </summary>
        public void SetStoreItem(Vector3 target, Number number, GameObject[] closes)
        {
            StorePos = target;
            StoreNumber = number;
            StoreClose = closes;
        }

        public void PlayStore(int money, int Multiple)
        {
            // The player's current money is passed, not the money argument. Multiple 10 gives a
            // second argument of 0.3.
            if (StoreNumber != null)
            {
                StoreNumber.Play(Player.instance.Money, Multiple * 0.03f, 1f);
            }
            if (StoreClose != null)
            {
                for (int i = 0; i < StoreClose.Length; i++)
                {
                    StoreClose[i].SetActive(false);
                }
            }

            // Coins fly to the stored position, which is the zero vector if SetStoreItem was never
            // called.
            PlayMoney(StorePos, Multiple);
            PlayMoneyTip(money);
        }
    }
}
