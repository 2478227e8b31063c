using UnityEngine;

/// <summary>
/// Виджет, который отображает или использует разные аспекты сущности.
/// </summary>
public abstract class EntityWidget<Entity> : WidgetsSetuper
{
    /// <summary>
    /// Сущность, с которой работает виджет.
    /// </summary>
    protected Entity entity;

    /// <summary>
    /// Устанавливает сущность в виджет и, если она не equals null, обновляет данные.
    /// </summary>
    public virtual void UpdateData(Entity entity)
    {
        this.entity = entity;

        // A null entity is still stored, so GetEntity reflects it, but no update runs.
        if (entity != null)
        {
            updateData(entity);
        }
    }

    /// <summary>
    /// Возвращает сущность, с которой работает виджет.
    /// </summary>
    public Entity GetEntity()
    {
        return entity;
    }

    /// <summary>
    /// Метод, в котором необходимо установить сущность.
    /// </summary>
    protected virtual void updateData(Entity entity)
    {
        this.entity = entity;
    }
}
