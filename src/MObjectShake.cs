/*
 * Makes an object jitter around its local position in a repeating cycle. Begin, also run from
 * Awake, sets a random rest time between mRandomMin and mRandomMax, and state 1 waits it out.
 * State 2 then shakes for a random 0.4 to 0.8 seconds, restores the position and calls Begin
 * again. Stop ends the cycle and, if the object is mid-shake, puts it back.
 */
using UnityEngine;

public class MObjectShake : MonoBehaviour
{
    private float            mTimeCount;
    private float            mTimeDecide;
    private float            mTimeFrame;
    public float             mRandomMin;
    public float             mRandomMax;
    public Vector3           mShakeMin;
    public Vector3           mShakeMax;
    //搖晃物件的STATE:0休息，1開始秒數，2開始搖晃
    private int mState;
    //物件的原始位置，進入搖晃時，會先讀取最新的位置再開始搖晃
    private Vector3 mOriginalPos;
    /// <summary>
    /// Side for the next shake step. It flips after every step and is set to true by Reset.
    /// </summary>
    private bool mUp;
    void Awake()
    {
        mTimeCount = 0;
        mTimeDecide = 0;
        //一開始讀取原始位置
        mOriginalPos = transform.localPosition;
        Begin();
    }

    // Update is called once per frame
    void Update()
    {
        switch (mState)
        {
            case 0:
                break;
            case 1:
                DoState_1();
                break;
            case 2:
                DoState_2();
                break;
            default:
                break;
        }
    }

    public void Reset()
    {
        mState = 0;
        mTimeCount = 0;
        mTimeDecide = Random.Range(mRandomMin, mRandomMax);
        mTimeFrame = 0;
        mUp = true;
    }

    public void Begin()
    {
        Reset();
        mState = 1;
    }

    public void Stop()
    {
        if (mState == 2)
            transform.localPosition = mOriginalPos;
        mState = 0;
    }

    private void DoState_1()
    {

        mTimeCount += Time.deltaTime;

        //開始搖晃
        if (mTimeCount > mTimeDecide)
        {
            //重新寫入原始位置
            mOriginalPos = transform.localPosition;
            mState = 2;
            mTimeCount = 0;
            mTimeDecide = Random.Range(0.4f, 0.8f);
        }
    }

    private void DoState_2()
    {
        mTimeCount += Time.deltaTime;

        if (mTimeCount > mTimeDecide)
        {
            transform.localPosition = mOriginalPos;
            Begin();
        }
        else
        {
            mTimeFrame += Time.deltaTime;
            // Steps are spaced 0.05 s apart, and subtracting instead of zeroing keeps the leftover
            // time. With 0.03 s frames, the total reaches 0.06 on frame two (step, 0.01 left),
            // then 0.07 on frame four (step again).
            if (mTimeFrame < 0.05f)
            {
                return;
            }
            mTimeFrame -= 0.05f;

            Vector3 v = mOriginalPos;
            if (mUp)
            {
                // Dividing by elapsed time plus 0.001 avoids dividing by zero and makes the swing
                // fade. An offset of 0.02 becomes about 0.39 at 0.05 s but only 0.04 at 0.5 s.
                v.x += Random.Range(mShakeMin.x, mShakeMax.x) / (mTimeCount + 0.001f);
                v.y += Random.Range(mShakeMin.y, mShakeMax.y) / (mTimeCount + 0.001f);
                v.z += Random.Range(mShakeMin.z, mShakeMax.z) / (mTimeCount + 0.001f);
                mUp = !mUp;
            }
            else
            {
                v.x -= Random.Range(mShakeMin.x, mShakeMax.x) / (mTimeCount + 0.001f);
                v.y -= Random.Range(mShakeMin.y, mShakeMax.y) / (mTimeCount + 0.001f);
                v.z -= Random.Range(mShakeMin.z, mShakeMax.z) / (mTimeCount + 0.001f);
                mUp = !mUp;
            }

            transform.localPosition = v;
        }
    }
}
