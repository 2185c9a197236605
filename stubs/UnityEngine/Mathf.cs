// Stand-in for UnityEngine.Mathf (Unity is not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// The math helpers the game calls, computed as Unity does.
    /// </summary>
    public static class Mathf
    {
        public static int Max(int _a, int _b)
        {
            return _a > _b ? _a : _b;
        }

        public static float Max(float _a, float _b)
        {
            return _a > _b ? _a : _b;
        }

        /// <summary>
        /// Unity's SmoothDamp also lets maxSpeed default to infinity and deltaTime to
        /// Time.deltaTime, but this stub needs both passed.
        /// </summary>
        public static float SmoothDamp(float _current, float _target, ref float _currentVelocity, float _smoothTime, float _maxSpeed, float _deltaTime)
        {
            _smoothTime = Math.Max(0.0001f, _smoothTime);
            float omega = 2f / _smoothTime;
            float x = omega * _deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = _current - _target;
            float originalTo = _target;
            float maxChange = _maxSpeed * _smoothTime;
            change = Math.Clamp(change, -maxChange, maxChange);
            _target = _current - change;
            float temp = (_currentVelocity + omega * change) * _deltaTime;
            _currentVelocity = (_currentVelocity - omega * temp) * exp;
            float output = _target + (change + temp) * exp;
            if (originalTo - _current > 0f == output > originalTo)
            {
                output = originalTo;
                _currentVelocity = (output - originalTo) / _deltaTime;
            }
            return output;
        }
    }
}
