/*
 * Plain data holder: done and success flags, restore flag, product ids, message.
 */
using UnityEngine;

public class Transaction
{
	public bool finished;
	public bool success;
	public bool isRestore;
    public string[] productIds;
	public string message;
}
