using System;

namespace DataStructures {
  /// <summary>
  /// Node of a doubly linked list of strings whose ends and count live in a ListHead.
  /// </summary>
  public class ListNode {
    public ListNode next = null;
    public ListNode previous = null;
    public String item = String.Empty;

    public ListNode() {
      next = null;
      previous = null;
      item = String.Empty;
    }

    // These routines are NOT in class ListHead.  That class encapsulates
    // a list, not a list node.  Nor are they instance member functions of
    // class ListNode.

    public static ListNode new_list_node(string item) {
      ListNode new_node = new ListNode();
      new_node.item = item;
      return new_node;
    }

    /// <summary>
    /// Appends at the tail. list_head_node must not be null. On an empty list the new node becomes
    /// both head and tail; otherwise it is linked to the old tail before tail moves on, so the
    /// previous and next links stay consistent. Duplicate strings are appended as separate nodes.
    /// </summary>
    public static ListNode add_node(ListHead list_head_node, string item) {
      ListNode new_node = new_list_node(item);

      if (list_head_node.head == null) {    // Easy case.
        list_head_node.head = new_node;
      }
      else {
        new_node.previous = list_head_node.tail;
        list_head_node.tail.next = new_node;
      }

      list_head_node.tail = new_node;
      // Goes through the property, which sets the same field as ListHead.node_count.
      list_head_node.NodeCount += 1;
      return new_node;
    }

    /// <summary>
    /// Currently unused because I am not tracking indices of nodes in list,
    /// as hopelessly inefficient.
    /// </summary>
    public void delete_ListNode_node(ListNode node) {
      if (node != null) {
        if (node.previous != null) {
          node.previous.next = node.next;
        }

        if (node.next != null) {
          node.next.previous = node.previous;
        }

        node = null;
      }
    }
  }
}
