/*
 * Extends LinkedList with predicate removal, a node-walking ForEach and an in-place selection sort
 * that moves whole nodes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CibaLinkedList<T> : LinkedList<T>
{
	public CibaLinkedList()
	{
	}

	public void RemoveIf(Predicate<T> match)
	{
			LinkedListNode<T> node = First;
			LinkedListNode<T> nextNode;
			while (node != null) {
				// Next is saved first because Remove unlinks node.
				nextNode = node.Next;
				if (match(node.Value)){
					Remove(node);
				}
				node = nextNode;
			}
	}

	public void ForEach(Action<T> action)
	{
		LinkedListNode<T> node = First;
		while (node != null) {
			action(node.Value);
			node = node.Next;
		}
	}

	/**
	 * @Param comp ; returns ; 0 is node1 == node2 ; less than 0 is node1 < node2 ; greater than 0 is node1 > node2
	 *
	 * */
	public void Sort(Comparison<T> comp)
	{
		var node = First;
		
		// Each pass moves the first smallest remaining node in front of node, so [3,1,2] becomes
		// [1,3,2] then [1,2,3]; an empty list skips the loop.
		while (node != Last)
		{
			var target = node;
			var cur = node;
			bool moved = false;
			do
			{
				cur = cur.Next;
				if (comp(target.Value, cur.Value) > 0)
				{
					target = cur;
					moved = true;
				}
			} while (cur != Last);
			
			if (moved)
			{
				Remove(target);
				AddBefore(node,target);
			}
			
			node = target.Next;
		}
	}

}
