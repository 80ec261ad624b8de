/*
 * Turns a cmd value, optionally followed by an argument, into a space-separated message string,
 * and splits such a string back into its cmd and the rest, so sender and receiver share one
 * format.
 */
using System;
using System.Linq;
using Pronounce;

public sealed class CommandHelper
{
	public CommandHelper()
	{}

	/* Builders */
	public static string FormatCommand(cmd cmd)
	{
		return cmd.ToString();
	}

	public static string FormatCommand(cmd cmd, string value)
	{
		return cmd.ToString() + " " + value;
	}

	public static string FormatCommand(cmd cmd, status value)
	{
		return cmd.ToString() + " " + value.ToString();
	}

	public static cmd ParseCommand(string message)
	{
		// Splitting into at most two parts keeps spaces inside the argument: "host my pc" gives
		// "host" and "my pc".
		String[] words = message.Split(new Char[] { ' ' }, 2);
		string command = words[0];
		cmd parsed;
		try
		{
			parsed = (cmd)System.Enum.Parse(typeof(cmd), command);
		} catch
		{
			// A first word that names no cmd, or an empty message, becomes cmd.unknown instead of
			// throwing.
			parsed = cmd.unknown;
		}

		return parsed;
	}

	public static string ParseArguments(string message)
	{
		string[] words = message.Split(new Char[] { ' ' }, 2);
		// A message with no space gives an empty argument, never null.
		string argument = (words.Count() > 1) ? words[1] : String.Empty;

		return argument;
	}
}
