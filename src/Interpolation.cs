/// <summary>
/// An easing curve: the value between start and end at t, where t goes from 0 to 1.
/// </summary>
public delegate float Interpolation(float start, float end, float t);
