using System.Collections.Generic;

namespace Ixtador.Framework.DataStructures
{
  /// <summary>
  /// A two dimensional tree used for nearest neighbor algorithms
  /// </summary>
  public class TwoDTree
  {
    /// <summary>
    /// Defines a node
    /// </summary>
    internal class TreeNode
    {
      private TreeNode _left;
      private TreeNode _right;
      private ITwoDTreeElement _element;

      /// <summary>
      /// The constructor
      /// </summary>
      public TreeNode(ITwoDTreeElement element)
      {
        _element = element;
      }

      /// <summary>
      /// Gets the element at this node
      /// </summary>
      public ITwoDTreeElement Element
      {
        get { return _element; }
      }

      /// <summary>
      /// Gets or sets the left child
      /// </summary>
      public TreeNode Left
      {
        get { return _left; }
        set { _left = value; }
      }

      /// <summary>
      /// Gets or sets the right child
      /// </summary>
      public TreeNode Right
      {
        get { return _right; }
        set { _right = value; }
      }

      /// <summary>
      /// Gets x coordinate of the element
      /// </summary>
      public float X
      {
        get { return _element.X; }
      }

      /// <summary>
      /// Gets y coordinate of the element
      /// </summary>
      public float Y
      {
        get { return _element.Y; }
      }
    }

    private TreeNode _root;
    private double _minX, _minY, _maxX, _maxY;
    /// <summary>
    /// Collects hits during one query. NearestSet and Nearest overwrite the query box fields and
    /// share this list, so one tree cannot serve two queries at the same time.
    /// </summary>
    private List<TreeNode> _hits = new List<TreeNode>();

    /// <summary>
    /// The constructor
    /// </summary>
    public TwoDTree()
    {
    }   

    /// <summary>
    /// Traverses the tree
    /// </summary>
    private void CollectInBox(TreeNode node, bool splitOnX)
    {
      bool testLeft = false, testRight = false;
      if (node == null)
      {
        return;
      }
      // Levels alternate: even depths split on X and odd depths split on Y, matching AddElement.
      // Each subtree is visited only if the open query box reaches past the node's key on that
      // side.
      if (splitOnX)
      {
        if (node.X > _minX)
        {
          testLeft = true;
        }
        if (node.X < _maxX)
        {
          testRight = true;
        }
      }
      else
      {
        if (node.Y > _minY)
        {
          testLeft = true;
        }
        if (node.Y < _maxY)
        {
          testRight = true;
        }
      }
      splitOnX = !splitOnX;
      if (testLeft)
      {
        CollectInBox(node.Left, splitOnX);
        // A node is tested against the box only when both sides are visited. If the whole box is
        // on one side, the node itself cannot be inside, so the extra test is skipped.
        if (testRight)
        {
          if (IsInBox(node))
          {
            _hits.Add(node);
          }
        }
      }

      if (testRight)
      {
        CollectInBox(node.Right, splitOnX);
      }
    }

    /// <summary>
    /// Checks if an element is nearest to the x and y coordinates specified
    /// in CollectInBox function
    /// </summary>
    private bool IsInBox(TreeNode node)
    {
      // The box is open, so a point exactly threshold away on either axis is not returned.
      if (node.X > _minX)
      {
        if (node.X < _maxX)
        {
          if (node.Y > _minY && node.Y < _maxY)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Adds an element to binary tree
    /// </summary>
    public void AddElement(ITwoDTreeElement element)
    {
      bool splitOnX = true;
      bool isLeft = false;

      TreeNode node = _root, parent = null;
      while (node != null)
      {
        if (splitOnX)
        {
          // Equal keys go right, so duplicates are kept as separate nodes in the right subtree.
          isLeft = (element.X < node.X);
        }
        else
        {
          isLeft = (element.Y < node.Y);
        }
        splitOnX = !splitOnX;
        parent = node;
        if (isLeft)
        {
          node = node.Left;
        }
        else
        {
          node = node.Right;
        }
      }

      // The first element becomes the root. The tree is never rebalanced, so insertion order
      // decides its depth.
      if (parent != null)
      {
        TreeNode newNode = new TreeNode(element);
        if (isLeft)
        {
          parent.Left = newNode;
        }
        else
        {
          parent.Right = newNode;
        }
      }
      else
      {
        _root = new TreeNode(element);
      }
    }

    /// <summary>
    /// Gets all neareast elements in specified distance
    /// </summary>
    public ITwoDTreeElement[] NearestSet(float x, float y, float threshold)
    {
      // The query is a square box of half-width threshold, not a circle. A zero or negative
      // threshold gives an empty or inverted box and no results.
      _minX = x - threshold;
      _maxX = x + threshold;
      _minY = y - threshold;
      _maxY = y + threshold;
      CollectInBox(_root, true);

      ITwoDTreeElement[] elements = new ITwoDTreeElement[_hits.Count];
      for (int i = 0; i < _hits.Count; i++)
      {
        elements[i] = _hits[i].Element;
      }
      // The list is cleared after copying so the next query starts empty.
      _hits.Clear();
      return elements;
    }

    /// <summary>
    /// Gets the nearest elements in specified distance
    /// </summary>
    public ITwoDTreeElement Nearest(float x, float y, float threshold)
    {
      _minX = x - threshold;
      _maxX = x + threshold;
      _minY = y - threshold;
      _maxY = y + threshold;
      CollectInBox(_root, true);
      double dist, minDist = double.MaxValue, diffY, diffX;
      TreeNode nearest = null;
      foreach (TreeNode node in _hits)
      {
        diffX = x - node.X;
        diffY = y - node.Y;
        // Squared distance is enough for comparing candidates. For example, a point offset by (3,
        // 4) scores 25.
        dist = (diffX * diffX) + (diffY * diffY);
        if (dist < minDist)
        {
          minDist = dist;
          nearest = node;
        }
      }
      // The list is cleared only when a node was found. When nothing is found it is already empty,
      // so both paths leave it empty.
      if (nearest != null)
      {
        _hits.Clear();
        return nearest.Element;
      }
      return null;
    }

    /// <summary>
    /// Performs in order traversal
    /// </summary>
    public void InOrderTraversal(TreeInOrderTraversalHandler handler, object argument)
    {
      InOrderTraversal(_root, handler, argument);
    }

    /// <summary>
    /// Traversal the tree in order
    /// </summary>
    private bool InOrderTraversal(TreeNode node, TreeInOrderTraversalHandler handler, object argument)
    {
      // A true result from the handler stops the whole traversal at once.
      if (node == null)
      {
        return false;
      }

      if (InOrderTraversal(node.Left, handler, argument))
      {
        return true;
      }

      if (handler(node.Element, argument))
      {
        return true;
      }

      if (InOrderTraversal(node.Right, handler, argument))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Gets enumerator for all nodes
    /// </summary>
    public IEnumerator<ITwoDTreeElement> GetEnumerator()
    {
      return new Enumerator(_root);
    }

    /// <summary>
    /// Defines an enumerator class for a TwoDTree
    /// </summary>
    private class Enumerator : IEnumerator<ITwoDTreeElement>
    {
      private TreeNode _root;
      private Stack<TreeNode> _stack;

      public Enumerator(TreeNode root)
      {
        _stack = new Stack<TreeNode>();
        _root = root;
      }

      public ITwoDTreeElement Current
      {
        get { return _stack.Peek().Element; }
      }

      public void Dispose()
      {
        Reset();
        _stack.Clear();
      }

      object System.Collections.IEnumerator.Current
      {
        get { return _stack.Peek().Element; }
      }

      /// <summary>
      /// Pre-order walk using a stack. On the first call the root is pushed; each later call pops
      /// the current node and pushes its children. The right child is pushed last, so it is visited
      /// first.
      /// </summary>
      public bool MoveNext()
      {
        if (_stack.Count == 0)
        {
          {
            if (_root != null)
            {
              _stack.Push(_root);
            }
          }
        }
        else
        {
          TreeNode node = _stack.Pop();
          {
            if (node.Left != null)
            {
              _stack.Push(node.Left);
            }
            if (node.Right != null)
            {
              _stack.Push(node.Right);
            }
          }
        }
        return (_stack.Count > 0);
      }

      public void Reset()
      {
        _stack.Clear();
      }
    }

  };
}
