using UnityEngine;

/// <summary>
/// Класс досок
/// </summary>
public class FenceObject : MonoBehaviour
{
    /// <summary>
    /// Рендерер досок
    /// </summary>
    public MeshRenderer MeshRenderer;

    /// <summary>
    /// Рендерер полоски с процентом выполнения
    /// </summary>
    public MeshRenderer BarRenderer;

    /// <summary>
    /// Продолжительность анимации перехода мувкурсора между досками
    /// </summary>
    public float Duration;

    /// <summary>
    /// Кривая анимации
    /// </summary>
    public AnimationCurve Curve;

    /// <summary> Признак выделения доски </summary>
    public bool IsSelected;

    /// <summary> Прошедшее с начала анимации время </summary>
    private float mElapsedTime;

    /// <summary>
    /// Инициализация
    /// </summary>
    /// <param name="isSelected"></param>
    public void Init(bool isSelected)
    {
        if (isSelected)
        {
            // Sets the selection blend straight to its end value so a new plank shows no
            // transition.
            MeshRenderer.material.SetFloat("_Blend", 1f);

            if (BarRenderer)
            {
                BarRenderer.material.SetFloat("_Mult", 1f);
            }
        }
        else
        {
            MeshRenderer.material.SetFloat("_Blend", 0f);

            if (BarRenderer)
            {
                BarRenderer.material.SetFloat("_Mult", 0f);
            }
        }

        // Init does not set mElapsedTime, so Update may still ease toward this state from the old
        // elapsed time.
        IsSelected = isSelected;
    }

    /// <summary>
    /// Установка параметров индикатора датчиков
    /// </summary>
    /// <param name="values"></param>
    public void SetBarValues(System.Collections.Generic.List<float> values)
    {
        if (BarRenderer != null)
        {
            float amountAll = 0f;
            int barIndex = 0;
            // At most five values are sent to the shader, as _Amount0 to _Amount4; further values
            // are ignored and excluded from the total.
            foreach (float amount in values)
            {
                BarRenderer.material.SetFloat("_Amount" + barIndex, amount);

                amountAll += amount;

                if (barIndex == 4)
                {
                    break;
                }

                ++barIndex;
            }

            // The bar is hidden when the total is zero; nothing here turns it back on.
            if (amountAll == 0f)
            {
                BarRenderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Обновление состояния доски
    /// </summary>
    void Update()
    {
        // The elapsed time is clamped to 0..Duration; once it reaches the target, Update returns
        // early and leaves materials untouched.
        if (IsSelected && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
        }
        else if (!IsSelected && mElapsedTime != 0f)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0f);
        }
        else
        {
            return;
        }

        float value = Curve.Evaluate(mElapsedTime / Duration);
        MeshRenderer.material.SetFloat("_Blend", value);

        if (BarRenderer)
        {
            BarRenderer.material.SetFloat("_Blend", value);
        }
    }
}
