/*
 * Builds a text tree of conditions. A BooleanExpression holds child Expressions joined by one
 * operator, which is AND unless another is given. Representation renders the children recursively
 * as a parenthesised, tab-indented block.
 */
using System;
using System.Collections.Generic;

namespace DBManagerLib
{
    public class BooleanExpression : Expression
    {
        private readonly BoolType bType;

        private readonly List<Expression> expressions;

        public BooleanExpression()
            : this(BoolType.AND)
        {

        }

        public BooleanExpression(BoolType t)
        {
            this.bType = t;
            this.expressions = new List<Expression>();
        }

        public int NumberExpressions
        {
            get { return this.expressions.Count; }
        }
        
        public void AddExpression(Expression c)
        {
            if (c == null)
            {
                throw new ArgumentNullException("Cannot add null expression.");
            }

            this.expressions.Add(c);
        }

        /// <summary>
        /// Each child is rendered at this node's own depth, and the operator's enum name goes
        /// between children. Example at depth 1 with children A and B joined by AND: newline, tab,
        /// "(", newline, tab, A, newline, two tabs, "AND ", B, newline, tab, ")". A node with no
        /// children renders as an empty string, and a negative depth throws.
        /// </summary>
        public string Representation(int depthLevel)
        {
            if (depthLevel < 0)
            {
                throw new ArgumentException("Cannot pass negative depth");
            }

            string depthStr = (new string('\t', depthLevel));

            string result = depthStr;

            if (this.expressions.Count > 0)
            {
                for (int i = 0; i < this.expressions.Count; i++)
                {
                    result = result + this.expressions[i].Representation(depthLevel);

                    if (i < expressions.Count-1)
                    {
                        result = result + "\n\t" + depthStr + this.bType + " ";
                    }

                }
                return "\n" + depthStr + "(\n" + result + "\n" + depthStr + ")";
            }
            else
            {
                return "";
            }
        }

        public enum BoolType
        {
            AND,
            OR
        };
    }
}
