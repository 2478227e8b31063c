using System;
using System.Collections.Generic;

/// <summary>
/// Hands out one shared instance of each loading strategy type.
/// </summary>
public class SceneLoaderStrategyFactory
{
    public static readonly SceneLoaderStrategyFactory Instance = new SceneLoaderStrategyFactory();

    private readonly Dictionary<Type, SceneLoaderStrategy> strategies = new Dictionary<Type, SceneLoaderStrategy>();

    public T GetStrategy<T>() where T : SceneLoaderStrategy, new()
    {
        SceneLoaderStrategy strategy;
        if (!strategies.TryGetValue(typeof(T), out strategy))
            strategies.Add(typeof(T), strategy = new T());
        return (T)strategy;
    }
}
