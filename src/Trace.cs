/*
 * Gives the code a logging API shaped like Unity's Debug methods. Every body is empty, so each
 * call only evaluates its arguments and returns.
 */
using System;

public class Trace {

	public static void Log(string log) {

	}
	public static void LogWarning(string log) {
	}
	public static void LogError(string log) {
	}

	public static void LogFormat(string format, params object[] args) {
	}
	public static void LogFormat(UnityEngine.Object obj, string format, params object[] args) {
	}
	public static void LogWarningFormat(string format, params object[] args) {
	}
	public static void LogWarningFormat(UnityEngine.Object obj, string format, params object[] args) {
	}
	public static void LogErrorFormat(string format, params object[] args) {
	}
	public static void LogErrorFormat(UnityEngine.Object obj, string format, params object[] args) {
	}

}
