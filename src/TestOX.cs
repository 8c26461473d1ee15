/*
 * Lets VR directional input move, rotate or scale one OBRORIO_OX target for testing. Start
 * subscribes the four move handlers to OBRORIO_Manager.VRInput and reads the initial UI settings.
 * The dropdown picks which property the handlers change. Speed is Value times the speed slider,
 * and each handler call shifts one axis by Speed × Time.deltaTime. ReSet puts the target back at a
 * fixed pose.
 */
using System;
using System.Runtime.CompilerServices;
using OBRORIO.OX;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestOX : MonoBehaviour
{
    public OBRORIO_OX target;

    public enum ChangeType
    {
        Position, EulerAngles, LocalScale
    }

    /// <summary>
    /// Units or degrees per second. It is recomputed by SetSpeed, never set directly by the UI.
    /// </summary>
    public float Speed;
    public float Value;
    public ChangeType CurrentChangeType;

    public Dropdown dropdown;
    public Slider SliderSpeed;
    public Slider SliderValue;
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        OBRORIO_Manager.VRInput.OnMoveUp.AddListener(OnMoveUp);
        OBRORIO_Manager.VRInput.OnMoveDown.AddListener(OnMoveDown);
        OBRORIO_Manager.VRInput.OnMoveLeft.AddListener(OnMoveLeft);
        OBRORIO_Manager.VRInput.OnMoveRight.AddListener(OnMoveRight);
        // SetValue is not called here, so Value keeps its inspector value. For example, Value 2
        // with the slider at 0.5 gives Speed 1.
        SetSpeed();
        SetCurrentType();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMoveUp()
    {
        // Input that arrives before SetTarget assigns a target does nothing.
        if (!target) return;
        switch (CurrentChangeType)
        {
            case ChangeType.Position:
                // The step is per call, so with Speed 1 at 60 fps one call moves about 0.017
                // units. Holding the input moves about 1 unit per second only if the event fires
                // every frame.
                target.position = new Vector3(target.position.x, target.position.y + Speed * Time.deltaTime, target.position.z);
                return;
            case ChangeType.EulerAngles:
                // Up and down tilt around the x axis, while left and right turn around the y axis.
                target.eulerAngles = new Vector3(target.eulerAngles.x + Speed * Time.deltaTime, target.eulerAngles.y,
                    target.eulerAngles.z);
                return;
            case ChangeType.LocalScale:
                target.localScale = new Vector3(target.localScale.x, target.localScale.y + Speed * Time.deltaTime, target.localScale.z);
                return;
            default:
                // Reached only when CurrentChangeType holds a value outside the three names, e.g.
                // a dropdown index of 3 cast by SetCurrentType.
                throw new ArgumentOutOfRangeException();
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMoveDown()
    {
        if (!target) return;
        switch (CurrentChangeType)
        {
            case ChangeType.Position:
                target.position = new Vector3(target.position.x, target.position.y - Speed * Time.deltaTime, target.position.z);
                return;
            case ChangeType.EulerAngles:
                target.eulerAngles = new Vector3(target.eulerAngles.x - Speed * Time.deltaTime, target.eulerAngles.y,
                    target.eulerAngles.z);
                return;
            case ChangeType.LocalScale:
                target.localScale = new Vector3(target.localScale.x, target.localScale.y - Speed * Time.deltaTime, target.localScale.z);
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMoveLeft()
    {
        if (!target) return;
        switch (CurrentChangeType)
        {
            case ChangeType.Position:
                target.position = new Vector3(target.position.x - Speed * Time.deltaTime, target.position.y, target.position.z);
                return;
            case ChangeType.EulerAngles:
                // In rotation mode, left adds to the y angle and right subtracts from it. This is
                // the opposite sign to position and scale, where left lowers x.
                target.eulerAngles = new Vector3(target.eulerAngles.x, target.eulerAngles.y + Speed * Time.deltaTime,
                    target.eulerAngles.z);
                return;
            case ChangeType.LocalScale:
                target.localScale = new Vector3(target.localScale.x - Speed * Time.deltaTime, target.localScale.y, target.localScale.z);
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMoveRight()
    {
        if (!target) return;
        switch (CurrentChangeType)
        {
            case ChangeType.Position:
                target.position = new Vector3(target.position.x + Speed * Time.deltaTime, target.position.y, target.position.z);
                return;
            case ChangeType.EulerAngles:
                target.eulerAngles = new Vector3(target.eulerAngles.x, target.eulerAngles.y - Speed * Time.deltaTime,
                    target.eulerAngles.z);
                return;
            case ChangeType.LocalScale:
                target.localScale = new Vector3(target.localScale.x + Speed * Time.deltaTime, target.localScale.y, target.localScale.z);
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTarget(OBRORIO_OX _target)
    {
        target = _target;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSpeed()
    {
        if (SliderSpeed)
            Speed = Value * SliderSpeed.value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetValue()
    {
        if (SliderValue)
            Value = SliderValue.value;
        // Recomputes Speed so a change to the value slider takes effect right away.
        SetSpeed();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCurrentType()
    {
        if (dropdown)
        {
            // The dropdown option order must match the enum: 0 is Position, 1 is EulerAngles and 2
            // is LocalScale.
            CurrentChangeType = (ChangeType)dropdown.value;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReSet()
    {
        if (!target) return;
        target.eulerAngles = Vector3.zero;
        target.localScale = Vector3.one;
        // The rotation and scale are reset first, and then the target is placed 10 units along z
        // from the origin.
        target.position = new Vector3(0, 0, 10);

    }
}
