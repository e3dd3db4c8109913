/*
 * Keeps one arbitrary object per node in a tree linked by parent, first-child and next-sibling
 * references, and walks a subtree with two iterators. Add pushes each new child in front of the
 * existing ones, so siblings are visited newest first. CIteratorPost yields children before their
 * parent, and CIteratorPre yields a node before its children. Both stay inside the starting node's
 * subtree, and GetNode returns null once it is finished.
 */
using System.Windows.Forms;


public class CTree
{
    private CTree m_cParent;
    private CTree m_cSibling;
    private CTree m_cChild;

    private object m_cData;

    public CTree( object a_cData )
    {
        this.m_cData = a_cData;
    }

    /// <summary>
    /// The new node becomes the first child: adding A and then B gives the child chain B then A.
    /// </summary>
    public CTree Add( object a_cData )
    {
        CTree cTree = new CTree( a_cData );
        cTree.m_cSibling = this.m_cChild;
        this.m_cChild = cTree;
        cTree.m_cParent = this;

        return cTree;
    }

    public object GetData()
    {
        return m_cData;
    }

    public void RemoveFromSiblingList( object a_cData )
    {
        CTree cChild = this;
        if( cChild.m_cData == a_cData )
        {
            if( cChild.m_cParent != null )
            {
            }
        }
    }


    public class CIteratorPost
    {
        private CTree m_cNode;
        private CTree m_cStart;
        /// <summary>
        /// Follows first-child links down to a leaf, which is where a post-order walk begins for
        /// any subtree.
        /// </summary>
        private void StepDown()
        {
            while( m_cNode.m_cChild != null )
            {
                m_cNode = m_cNode.m_cChild;
            }
        }

        public CIteratorPost( CTree a_cTree )
        {
            m_cNode = a_cTree;
            m_cStart = a_cTree;
            StepDown();
        }

        public void Proceed()
        {
            if( m_cNode != null )
            {
                // The starting node is visited last, and stepping past it ends the walk without
                // moving to its siblings or its parent.
                if( m_cNode == m_cStart )
                {
                    m_cNode = null;
                }
                else if( m_cNode.m_cSibling != null )
                {
                    m_cNode = m_cNode.m_cSibling;
                    StepDown();
                }
                else
                {
                    // Once the last sibling is done, all of the parent's children have been
                    // yielded, so the parent comes next. For a root R with children B and A, the
                    // order is B, A, R, then null.
                    m_cNode = m_cNode.m_cParent;
                }
            }
        }

        public CTree GetNode()
        {
            return m_cNode;
        }
    }

    public class CIteratorPre
    {
        private CTree m_cNode;
        private CTree m_cStart;

        public CIteratorPre( CTree a_cTree )
        {
            m_cNode = a_cTree;
            m_cStart = a_cTree;
        }

        public void Proceed()
        {
            if( m_cNode != null )
            {
                if( m_cNode.m_cChild != null )
                {
                    m_cNode = m_cNode.m_cChild;
                }
                else if( m_cNode != m_cStart && m_cNode.m_cSibling != null )
                {
                    m_cNode = m_cNode.m_cSibling;
                }
                else
                {
                    // Climbs until an ancestor has a next sibling and continues there. It becomes
                    // null on reaching the starting node.
                    m_cNode = m_cNode == m_cStart ? null : m_cNode.m_cParent;
                    while( m_cNode != null )
                    {
                        if( m_cNode == m_cStart )
                        {
                            m_cNode = null;
                        }
                        else if( m_cNode.m_cSibling != null )
                        {
                            m_cNode = m_cNode.m_cSibling;
                            break;
                        }
                        else
                        {
                            m_cNode = m_cNode.m_cParent;
                        }
                    }
                }
            }
        }

        public CTree GetNode()
        {
            return m_cNode;
        }
    }
    
}
