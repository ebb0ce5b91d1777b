/*
 * Wraps Unity's console logging so that each message is coloured by severity with rich-text tags
 * and prefixed with the context object's name, or with "GameObject" when there is no context.
 * Every public method goes through PrintLog, whose Conditional attributes remove the call entirely
 * unless DEVELOPMENT_BUILD or UNITY_EDITOR is defined, so in other builds nothing is logged
 * through this class.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static class DebugLogger
{
    // Define colors for each log type
    private const string InfoColor = "white";
    private const string WarningColor = "yellow";
    private const string ErrorColor = "red";

    // Log methods
    public static void Log(object message) => PrintLog(Debug.Log, message, null, InfoColor);

    public static void Log(object message, UnityEngine.Object context) =>
        PrintLog(Debug.Log, message, context, InfoColor);

    public static void Warning(object message) => PrintLog(Debug.LogWarning, message, null, WarningColor);

    public static void Warning(object message, UnityEngine.Object context) =>
        PrintLog(Debug.LogWarning, message, context, WarningColor);

    public static void Error(object message) => PrintLog(Debug.LogError, message, null, ErrorColor);

    public static void Error(object message, UnityEngine.Object context) =>
        PrintLog(Debug.LogError, message, context, ErrorColor);


    [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR")]
    private static void PrintLog(Action<object, UnityEngine.Object> LogFunction, object message,
        UnityEngine.Object context, string color)
    {
        // Unity's implicit bool conversion on Object makes both a null context and a destroyed one
        // fall back to the "GameObject" label.
        LogFunction($"<color={color}>[{(context ? context.name : "GameObject")}]: {message}</color>", context);
    }

    [Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR")]
    private static void PrintLog(Action<object, UnityEngine.Object> LogFunction, object message, string color)
    {
    }
}
