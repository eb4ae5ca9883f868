/*
 * Bobs an object up and down while its x follows the player's position. Play stores the amplitude,
 * duration, speed and a state. When that state is 1, the next Update starts a single coroutine and
 * moves to state 2 so it is not started again. The coroutine moves y along a sine for the given
 * time, waits the same time again, then calls Stop. Stop clears the settings and sets the object
 * at the player's x with its original y and z.
 */
using UnityEngine;
using System.Collections;

public class MObjectShake_2 : MonoBehaviour
{
    //角度
    private float mdegree;
    //抖動幅度
    private float mShakeMargin;
    //原始位置
    private Vector3 mOriPos;
    private int mState;
    //Y軸
    private float mPosY;
    //搖晃時間
    private float mShakeTime;
    private float mShakeSpeed;

    void Awake()
    {
        mdegree = 0f;
        mShakeMargin = 1f;
        mOriPos = transform.localPosition;
        mState = 0;
        mShakeTime = 0;
        mPosY = 0;
    }

    // Update is called once per frame
    void Update()
    {
        switch (mState)
        {
            case 0:
                break;
            case 1:
                //角色上下震動
                StartCoroutine(DoState_1());
                mState = 2;
                break;
            case 2:
                break;
            default:
                break;
        }
    }

    private void Reset()
    {
        if (mdegree == 0f)
        {
            return;
        }
        //角度
        mdegree = 0f;
        //抖動幅度
        mShakeMargin = 1f;
        //原始位置
        transform.localPosition = mOriPos;
        //狀態
        mState = 0;
        mShakeTime = 0;
    }

    private IEnumerator DoState_1()
    {
        //如果玩家物件是空的，就跳出
        if (MNpcManager.Self == null)
        {
            yield break;
        }

        float aTime = 0f;
        while (aTime < mShakeTime)
        {
            aTime += Time.deltaTime;
            mdegree += mShakeSpeed;
            // The sine takes pi times mdegree/360, so one full cycle needs mdegree to grow by 720.
            // mdegree grows by mShakeSpeed every frame, so the rate depends on frame rate. With
            // mShakeMargin 2 and mdegree 180, y sits 0.2 above the original.
            mPosY = mOriPos.y + Mathf.Sin(3.1415926f * (mdegree / 360f)) / 10f * mShakeMargin;
            transform.localPosition = new Vector3(MNpcManager.Self.GetSelfPlayerPos().x, mPosY, mOriPos.z);
            yield return null;
        }

        yield return new WaitForSeconds(mShakeTime);
        Stop();
    }

    public void Play(int iState, float iMultiple, float iTime, float iShakeSpeed)
    {
        mShakeMargin = iMultiple;
        mShakeTime = iTime;
        mShakeSpeed = iShakeSpeed;
        mState = iState;
    }

    public void Stop()
    {
        mdegree = 0;
        mShakeMargin = 1;
        mShakeTime = 0;
        mState = 0;

        if (MNpcManager.Self == null)
        {
            return;
        }
        transform.localPosition = new Vector3(MNpcManager.Self.GetSelfPlayerPos().x, mOriPos.y, mOriPos.z);
    }
}
