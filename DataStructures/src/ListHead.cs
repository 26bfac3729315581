/*
 * Header for a doubly linked list of strings. ListNode.add_node appends at tail, links
 * previous/next and increments NodeCount. delete_ListHead empties the list again, and BrotherNode
 * creates four of these per node, typed "CSS", "ICON", "IMAGE" and "JAVASCRIPT".
 */
using System;

namespace DataStructures
{
  public class ListHead
  {
    public String list_type = String.Empty;   // "CSS", etc.
    public int node_count = 0;
    public ListNode head = null;
    public ListNode tail = null;

    public ListHead() {
      ListType = String.Empty;
      NodeCount = 0;
      head = null;
      tail = null;
    }

    public ListHead(string list_type) {
      ListType = list_type;
      NodeCount = 0;
      head = null;
      tail = null;
    }

    public string ListType {
      get { return list_type; }
      set { list_type = value; }
    }

    public int NodeCount {
      get { return node_count; }
      set { node_count = value; }
    }

    /// <summary>
    /// A null argument is ignored, and a list whose head is already null is left unchanged. Only
    /// the header's head, tail and count are reset; the links inside the nodes themselves are not
    /// cleared.
    /// </summary>
    public static void delete_ListHead(ListHead list_head_node) {
      if (list_head_node != null) {

        if (list_head_node.head != null) {
          ListNode node = list_head_node.head;
          ListNode temp = null;

          while (node != null) {
            temp = node.next;     // Remember the next node of the node to be
                                  // deleted ...

            node = null;          // then delete the node.

            node = temp;          // Recycle the DEAD pointer, pointing it to
                                  // the next node.
          }

          list_head_node.head = null;
          list_head_node.tail = null;
          list_head_node.NodeCount = 0;
        }

        list_head_node = null;
      }
    }
  }
}
